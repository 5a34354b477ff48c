/*
 * Removes the collider first, then multiplies the scale by a falling t each frame for about 0.3
 * scaled seconds, and finally destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyTreasure : MonoBehaviour
{
    private Collider2D _circleCol;

    private void Start()
    {
        _circleCol = GetComponent<CircleCollider2D>();
    }

    public void DestroyTreasureObject()
    {
        Destroy(_circleCol);
        StartCoroutine(DestroyCrt());
    }

    IEnumerator DestroyCrt()
    {
        var t = 0.3f;
        while (t >= 0f)
        {
            t -= Time.deltaTime;
            transform.localScale = transform.localScale * t;
            yield return null;
        }
        Destroy(transform.gameObject);
    }
}
