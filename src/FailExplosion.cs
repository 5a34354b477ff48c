/*
 * Instantiates effect prefabs: the power effect at a target's position, and two explosion prefabs
 * at one point, each tinted with its own colour. The prefabs come from serialized fields, and the
 * instance is found lazily.
 */
using UnityEngine;

/// <summary>
/// Spawns the pickup effect and the two-coloured explosion played when the player fails.
/// </summary>
public class FailExplosion : MonoBehaviour
{
    [SerializeField]
    private GameObject _powerEffect;

    [SerializeField]
    private GameObject _explosionA;

    [SerializeField]
    private GameObject _explosionB;

    private static FailExplosion _instance;
    public static FailExplosion Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FailExplosion>();
            }
            return _instance;
        }
    }

    public void PlayPowerEffect(Transform target)
    {
        // Spawned effects are not parented, so they stay at that point if the target moves.
        Instantiate(_powerEffect, target.position, Quaternion.identity);
    }

    public void PlayExplosionEffect(Color colorA, Color colorB, Vector3 position)
    {
        SpawnColoured(_explosionA, colorA, position);
        SpawnColoured(_explosionB, colorB, position);
    }

    private void SpawnColoured(GameObject prefab, Color color, Vector3 position)
    {
        GameObject effect = Instantiate(prefab, position, Quaternion.identity);
        // GetComponentInChildren also checks the spawned object itself; with no SpriteRenderer the
        // effect keeps its prefab colour.
        SpriteRenderer sprite = effect.GetComponentInChildren<SpriteRenderer>();
        if (sprite != null)
        {
            sprite.color = color;
        }
    }
}
