/*
 * Turns its object one degree around Z each frame, so speed follows frame rate.
 */
using UnityEngine;

namespace Prinetor.Scripts.Utility
{
    public class RotateInfinite : MonoBehaviour
    {
        void Update()
        {
            transform.Rotate(new Vector3(0, 0, 1), 1.0f);
        }
    }
}
