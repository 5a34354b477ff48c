/*
 * Removes the collider so the star cannot trigger again, then shrinks the object over about one
 * scaled second and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyStar : MonoBehaviour
{
    private Collider2D circleCol;

    private void Start()
    {
        circleCol = GetComponent<CircleCollider2D>();
    }

    public void DestroyStarObject()
    {
        Destroy(circleCol);
        StartCoroutine(DestroyCrt());
    }

    IEnumerator DestroyCrt()
    {
        var t = 1f;
        while (t >= 0f)
        {
            t -= Time.deltaTime;
            // Scale is multiplied by the remaining t every frame, so the shrinking compounds. At
            // 0.1-second frames the factors are 0.9, 0.8 and 0.7, leaving a scale of 0.504 after
            // three frames.
            transform.localScale = transform.localScale * t;
            yield return null;
        }
        Destroy(transform.gameObject);
    }
}
