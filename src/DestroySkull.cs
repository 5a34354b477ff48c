/*
 * Removes the collider, fires the fade animator trigger, then destroys the object 1.5 scaled
 * seconds later via Invoke. Start must have run first so that both components are cached.
 */
using UnityEngine;

public class DestroySkull : MonoBehaviour
{
    private Collider2D _circleCol;
    private readonly int _fadeHash = Animator.StringToHash("fade");
    private Animator _skullAnim;

    private void Start()
    {
        _circleCol = GetComponent<CircleCollider2D>();
        _skullAnim = GetComponent<Animator>();
    }

    public void DestroySkullObject()
    {
        Destroy(_circleCol);
        _skullAnim.SetTrigger(_fadeHash);
        Invoke(nameof(Des), 1.5f);
    }

    void Des()
    {
        Destroy(transform.gameObject);
    }
}
