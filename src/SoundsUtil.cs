/*
 * Forwards to the audio manager so a button click sound can be played through a method on this
 * object.
 */
using UnityEngine;

public class SoundsUtil : MonoBehaviour
{
    public void PlayButtonClickSound()
    {
        AudioManager.Instance.PlayButtonClickSound();
    }
}
