using UnityEngine;

public class SwoodBoxSpawner : Spawner
{
    private static SwoodBoxSpawner _instance;
    public static SwoodBoxSpawner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SwoodBoxSpawner>();
            }
            return _instance;
        }
    }
}
