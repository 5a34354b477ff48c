/*
 * Sets the animator's "show" bool to true so the retry button animates in.
 */
using UnityEngine;

public class AnimateInRetryButton : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    public void AnimateInRetry()
    {
        animator.SetBool("show", true);
    }
}
