/*
 * Overrides the base removal so the object first loses its collider, then shrinks over about one
 * scaled second before being destroyed. Start caches the collider that Destroy later removes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyCoinDestroy : DestroyEnemy
{
    private Collider2D circleCol;

    public override void Start()
    {
        circleCol = GetComponent<CircleCollider2D>();
    }

    public override void Destroy()
    {
        Destroy(circleCol);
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
}
