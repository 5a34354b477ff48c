/*
 * Spawner subclass that adds only a lazily found scene instance; its behaviour is inherited.
 */
using UnityEngine;

public class SkullSpawner : Spawner
{
    private static SkullSpawner _instance;
    public static SkullSpawner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SkullSpawner>();
            }
            return _instance;
        }
    }
}
