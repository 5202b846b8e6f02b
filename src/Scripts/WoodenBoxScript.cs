/*
 * Plays the box's break clip and disables its 2D collider, so later shots pass through.
 */
using UnityEngine;

public class WoodenBoxScript : MonoBehaviour
{
    public tk2dSpriteAnimator anim;
    public string breakClip = "WoodenBoxBreak";

    public void playAnimation()
    {
        anim.Play(breakClip);
        collider2D.enabled = false;
    }
}
