/*
 * Plays the break clip, then turns off the 2D collider so the mirror takes no further hits.
 */
using UnityEngine;

public class MirrorScript : MonoBehaviour
{
    public tk2dSpriteAnimator anim;
    public string breakClip = "MirrorBreak";

    public void playAnimation()
    {
        anim.Play(breakClip);
        collider2D.enabled = false;
    }
}
