/*
 * Forwards score, star, skull and treasure increments to GamePlayManager, and forwards touch input
 * to the PlayerRotator on the same GameObject. It also runs the fail visual, either at once or
 * after a one-second coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    private Rigidbody2D _aBody;
    private Rigidbody2D _bBody;

    private static PlayerManager _instance;
    public static PlayerManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerManager>();
            }
            return _instance;
        }
    }

    void Start()
    {
    }

    public void PlayFailWithDelay()
    {
        StartCoroutine(PlayFailWithDelayCo());
    }

    IEnumerator PlayFailWithDelayCo()
    {
        // WaitForSeconds uses scaled time, so while Time.timeScale is 0 the delayed fail does not
        // run.
        yield return new WaitForSeconds(1f);
        PlayerFailed();
    }

    public void PlayerFailed()
    {
        // Turns off the line and its collider, then gives every child Rigidbody2D a gravity scale
        // of 0.7 so the bodies drop.
        LineRenderer lineRenderer = GetComponentInChildren<LineRenderer>();
        if (lineRenderer != null)
        {
            lineRenderer.enabled = false;
            lineRenderer.GetComponent<Collider2D>().enabled = false;
        }

        Rigidbody2D[] bodies = GetComponentsInChildren<Rigidbody2D>();
        foreach (var item in bodies)
        {
            item.gravityScale = 0.7f;
        }
    }

    IEnumerator FreezeAandB(Rigidbody2D[] bodies)
    {
        // After one second, clears every constraint on the given bodies so they can move and
        // rotate freely.
        yield return new WaitForSeconds(1f);
        foreach (var item in bodies)
        {
            item.constraints = RigidbodyConstraints2D.None;
        }
    }

    public void IncrementScore(int value)
    {
        GamePlayManager.Instance.IncrementScore(value);
    }

    public void IncrementStar(int value)
    {
        GamePlayManager.Instance.IncrementStar(value);
    }

    public void IncrementSkull(int value)
    {
        GamePlayManager.Instance.IncrementSkull(value);
    }

    public void IncrementTreasure()
    {
        GamePlayManager.Instance.IncrementTreasure();
    }

    public void LeftTouch()
    {
        // The PlayerRotator is looked up on each call and must be on this same GameObject.
        GetComponent<PlayerRotator>().LeftTouch();
    }

    public void RightTouch()
    {
        GetComponent<PlayerRotator>().RightTouch();
    }

    public void LeftTouchForIce()
    {
        GetComponent<PlayerRotator>().LeftTouchForIce();
    }

    public void RightTouchForIce()
    {
        GetComponent<PlayerRotator>().RightTouchForIce();
    }
}
