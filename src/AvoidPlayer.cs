/*
 * When a Player-tagged collider enters this trigger, the parent object is destroyed, so this
 * object must have a parent.
 */
using UnityEngine;

public class AvoidPlayer : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Destroy(transform.parent.gameObject);
        }
    }
}
