using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns copies of a prefab at random points of the visible field, one per interval of scaled
/// time, while Spawning is on and the round is neither paused nor over. Keeps what it spawned so
/// that it can all be dropped at game over.
/// </summary>
public abstract class Spawner : MonoBehaviour
{
    [SerializeField]
    private GameObject _prefab;

    [Tooltip("Seconds between two spawns")]
    [SerializeField]
    private float _interval = 3f;

    [Tooltip("Distance kept from the screen edges")]
    [SerializeField]
    private float _margin = 0.5f;

    [SerializeField]
    private float _fallGravity = 1f;

    [SerializeField]
    private float _fallDelay = 1f;

    [HideInInspector]
    public bool Spawning = true;

    private readonly List<GameObject> _spawned = new List<GameObject>();
    private float _timer;

    // Protected, not private, so that the message is found on the subclasses.
    protected void Update()
    {
        if (!Spawning)
        {
            return;
        }

        if (GamePlayManager.Instance != null && GamePlayManager.Instance.Paused)
        {
            return;
        }

        if (PlayerConfig.Instance != null && PlayerConfig.Instance.RotatorState == RotatorState.Over)
        {
            return;
        }

        _timer += Time.deltaTime;
        if (_timer >= _interval)
        {
            _timer -= _interval;
            Spawn();
        }
    }

    private void Spawn()
    {
        float halfWidth = ScreenSize.GetScreenToWorldWidth() / 2f - _margin;
        float halfHeight = ScreenSize.GetScreenToWorldHeight() / 2f - _margin;
        Vector3 position = new Vector3(Random.Range(-halfWidth, halfWidth), Random.Range(-halfHeight, halfHeight), 0f);

        _spawned.RemoveAll(spawned => spawned == null);
        _spawned.Add(Instantiate(_prefab, position, Quaternion.identity));
    }

    public void FallAll()
    {
        foreach (GameObject spawned in _spawned)
        {
            if (spawned == null)
            {
                continue;
            }

            Rigidbody2D body = spawned.GetComponent<Rigidbody2D>();
            if (body == null)
            {
                body = spawned.AddComponent<Rigidbody2D>();
            }
            body.gravityScale = _fallGravity;
        }
    }

    public void FallAllDelay()
    {
        StartCoroutine(FallAllDelayCo());
    }

    private IEnumerator FallAllDelayCo()
    {
        yield return new WaitForSeconds(_fallDelay);
        FallAll();
    }
}
