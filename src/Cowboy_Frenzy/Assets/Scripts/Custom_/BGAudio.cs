/*
 * Starts the background music on this object's AudioSource if music is enabled.
 */
using UnityEngine;

public class BGAudio : MonoBehaviour
{
    public void PlayGameMusic()
    {
        if (Constant.isMusicEnabled)
        {
            audio.Play();
        }
    }
}
