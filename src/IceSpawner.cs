/*
 * Spawner subclass that adds only a lazily found scene instance; the spawning itself is inherited.
 */
using UnityEngine;

public class IceSpawner : Spawner
{
    private static IceSpawner _instance;
    public static IceSpawner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<IceSpawner>();
            }
            return _instance;
        }
    }
}
