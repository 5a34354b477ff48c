/*
 * Spawner subclass that adds only a lazily found scene instance; the spawning is inherited.
 */
using UnityEngine;

public class StarSpawner : Spawner
{
    private static StarSpawner _instance;
    public static StarSpawner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<StarSpawner>();
            }
            return _instance;
        }
    }
}
