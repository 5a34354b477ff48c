/*
 * Counts a skull's lifetime and hands removal to DestroySkull once the lifetime runs out. Time
 * only accumulates while the rotator is not over and the game is not paused. The limit is chosen
 * each frame from TimeManager's current period, with one serialized value per period.
 */
using System;
using UnityEngine;

public class Skull : MonoBehaviour
{
    [SerializeField] private float _aliveTime1;
    [SerializeField] private float _aliveTime2;
    [SerializeField] private float _aliveTime3;
    [SerializeField] private float _aliveTime4;
    [SerializeField] private float _aliveTime5;

    private float _time;
    private Period _period;
    private DestroySkull _destroySkull;

    void Start()
    {
        _destroySkull = GetComponent<DestroySkull>();
    }
    
    private void Update()
    {
        // When either singleton is missing, its check is skipped and the timer keeps running.
        // TimeManager.Instance has no such check.
        if (PlayerConfig.Instance != null && PlayerConfig.Instance.RotatorState == RotatorState.Over)
        {
            return;
        }
        
        if (GamePlayManager.Instance != null && GamePlayManager.Instance.Paused)
        {
            return;
        }
        
        // The limit is read again every frame against the same running total, so a period change
        // applies to time already spent. For example, with 4 s elapsed, a switch to a period whose
        // limit is 3 removes the skull on the next frame.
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
                throw new ArgumentOutOfRangeException();
        }
    }

    void ProcessDestroy(float aliveTime)
    {
        _time += Time.deltaTime;
        if (_time > aliveTime)
        {
            _destroySkull.DestroySkullObject();
        }
    }
}
