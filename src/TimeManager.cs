/*
 * Accumulates frame time and maps it onto a period through four inspector thresholds, and other
 * code reads TimePeriod. The period is recomputed from the total on every counted frame, not
 * stepped, so it follows the thresholds directly.
 */
using UnityEngine;

/// <summary>
/// Moves the round from Period1 to Period5 as its playing time passes. Time counts only while the
/// round is neither paused nor over.
/// </summary>
public class TimeManager : MonoBehaviour
{
    /// <summary>
    /// The thresholds are meant to increase. The checks run from Period5 downward and the first one
    /// reached wins, so with the defaults a time of 40 gives Period3.
    /// </summary>
    [SerializeField]
    private float _period2Start = 15f;

    [SerializeField]
    private float _period3Start = 30f;

    [SerializeField]
    private float _period4Start = 50f;

    [SerializeField]
    private float _period5Start = 75f;

    [HideInInspector]
    public Period TimePeriod = Period.Period1;

    /// <summary>
    /// Nothing in this class resets _time, so the clock starts over only with a new component
    /// instance.
    /// </summary>
    private float _time;

    private static TimeManager _instance;
    public static TimeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TimeManager>();
            }
            return _instance;
        }
    }

    private void Update()
    {
        if (GamePlayManager.Instance != null && GamePlayManager.Instance.Paused)
        {
            return;
        }

        if (PlayerConfig.Instance != null && PlayerConfig.Instance.RotatorState == RotatorState.Over)
        {
            return;
        }

        // Time.deltaTime is scaled, so a lowered time scale also slows the passage through the
        // periods.
        _time += Time.deltaTime;
        if (_time >= _period5Start)
        {
            TimePeriod = Period.Period5;
        }
        else if (_time >= _period4Start)
        {
            TimePeriod = Period.Period4;
        }
        else if (_time >= _period3Start)
        {
            TimePeriod = Period.Period3;
        }
        else if (_time >= _period2Start)
        {
            TimePeriod = Period.Period2;
        }
        else
        {
            TimePeriod = Period.Period1;
        }
    }
}
