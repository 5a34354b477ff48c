/*
 * Each Damage call plays a sound, sets the second sprite and triggers the input manager's
 * left-right change. The hit that brings health to zero also updates the mission counters, spawns
 * a star and shrinks the block away. Separately, Update counts a 15-second lifetime, and when that
 * expires the block shrinks away without spawning a star.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceCube : MonoBehaviour
{
    [SerializeField] private SpriteRenderer _spriteRenderer;
    [SerializeField] private Sprite _iceSecond;
    [SerializeField] private GameObject _starPrefab;
    private Collider2D _circleCol;
    private float _aliveTime = 15f;
    private int _health = 2;
    private float _timer;

    void Start()
    {
        _circleCol = GetComponent<CircleCollider2D>();
    }

    /// <summary>
    /// Deactivating the object also stops Update, so the lifetime timer does not advance while the
    /// block is hidden.
    /// </summary>
    public void HideCollider()
    {
        _circleCol.enabled = false;
        gameObject.SetActive(false);
    }

    public void Damage()
    {
        AudioManager.Instance.PlayStoneSound();
        // Health starts at 2. The first hit leaves 1 and only changes the sprite; the second hit
        // reaches 0 and destroys the block.
        _health--;
        _spriteRenderer.sprite = _iceSecond;
        InputManager.Instance.RunChangeLeftRight();

        if (_health <= 0)
        {
            GamePlayManager.Instance.IncrementIceCube(1);

            // Both flags can be true at once. In that case both counters rise and the mission
            // check runs twice.
            if (PlayerPrefsManager.Instance.Power)
            {
                GamePlayManager.Instance.PowerGetIceCube++;
                GamePlayManager.Instance.CheckAllMissionComplete();
            }

            if (ItemsManager.Instance.IsRestrict)
            {
                GamePlayManager.Instance.RestrictGetIceCube++;
                GamePlayManager.Instance.CheckAllMissionComplete();
            }

            DestroyIceCubeAndCreateStar();
        }
    }

    private void DestroyIceCubeAndCreateStar()
    {
        Instantiate(_starPrefab, transform.position, Quaternion.identity);
        Destroy(_circleCol);
        StartCoroutine(DestroyCrt());
    }

    private IEnumerator DestroyCrt()
    {
        var t = 1f;
        while (t >= 0f)
        {
            t -= Time.deltaTime;
            transform.localScale = transform.localScale * t;
            yield return null;
        }

        Destroy(transform.gameObject);
    }

    /// <summary>
    /// Unlike Skull and Star, this timer has no pause or game-over check. It advances on every
    /// frame the object is active, until the lifetime runs out once.
    /// </summary>
    void ProcessDestroy(float aliveTime)
    {
        _timer += Time.deltaTime;
        if (_timer > aliveTime)
        {
            // Disabling the component stops further Update calls, so the shrink coroutine starts
            // once instead of every frame.
            enabled = false;
            Destroy(_circleCol);
            StartCoroutine(DestroyCrt());
        }
    }

    void Update()
    {
        ProcessDestroy(_aliveTime);
    }
}
