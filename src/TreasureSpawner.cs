/*
 * Spawner subclass that adds only a lazily found scene instance; all the spawning behaviour is
 * inherited.
 */
using UnityEngine;

public class TreasureSpawner : Spawner
{
    private static TreasureSpawner _instance;
    public static TreasureSpawner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TreasureSpawner>();
            }
            return _instance;
        }
    }
}
