/*
 * Follows the same paused- and over-aware lifetime logic as Skull, ending in DestroyStar's shrink.
 * It also plays the spawn sound when the component starts.
 */
using System;
using Random = System.Random;
using UnityEngine;

public class Star : MonoBehaviour
{
    [SerializeField] private float _aliveTime1;
    [SerializeField] private float _aliveTime2;
    [SerializeField] private float _aliveTime3;
    [SerializeField] private float _aliveTime4;
    [SerializeField] private float _aliveTime5;

    private float _time;
    private Period _period;
    private DestroyStar _destroyStar;

    void Start()
    {
        AudioManager.Instance.PlayStarSpawnSound();
        _destroyStar = GetComponent<DestroyStar>();
    }

    void DestroyStar()
    {
        Destroy(gameObject);
    }

    private void Update()
    {
        if (PlayerConfig.Instance != null && PlayerConfig.Instance.RotatorState == RotatorState.Over)
        {
            return;
        }

        if (GamePlayManager.Instance != null && GamePlayManager.Instance.Paused)
        {
            return;
        }

        // Elapsed time carries over when the period changes and is compared with the new period's
        // limit. For example, 5 s already counted against a new limit of 4 triggers removal at
        // once.
        _period = TimeManager.Instance.TimePeriod;
        switch (_period)
        {
            case Period.Period1:
                ProcessDestroy(_aliveTime1);
                break;
            case Period.Period2:
                ProcessDestroy(_aliveTime2);
                break;
            case Period.Period3:
                ProcessDestroy(_aliveTime3);
                break;
            case Period.Period4:
                ProcessDestroy(_aliveTime4);
                break;
            case Period.Period5:
                ProcessDestroy(_aliveTime5);
                break;
            default:
                // A period outside Period1 to Period5 throws here on every frame in which it is
                // read.
                throw new ArgumentOutOfRangeException();
        }
    }

    void ProcessDestroy(float aliveTime)
    {
        _time += Time.deltaTime;
        if (_time > aliveTime)
        {
            _destroyStar.DestroyStarObject();
        }
    }
}
