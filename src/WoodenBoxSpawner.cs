/*
 * Spawner subclass that adds only a lazily found scene instance; all the spawning behaviour is
 * inherited.
 */
using UnityEngine;

public class WoodenBoxSpawner : Spawner
{
    private static WoodenBoxSpawner _instance;
    public static WoodenBoxSpawner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WoodenBoxSpawner>();
            }
            return _instance;
        }
    }
}
