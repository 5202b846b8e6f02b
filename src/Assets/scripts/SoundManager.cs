/*
 * Plays this object's AudioSource, but only while music is enabled.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public void playSound()
    {
        if (Constant.isMusicEnabled)
        {
            audio.Play();
        }
    }
}
