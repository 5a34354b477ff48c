/*
 * Calling Destroy removes the game object at once. EnemyCoinDestroy overrides both virtual methods
 * so that the object shrinks instead.
 */
using UnityEngine;

public class DestroyEnemy : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Destroy()
    {
        Destroy(transform.gameObject);
    }
}
