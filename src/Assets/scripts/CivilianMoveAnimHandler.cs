/*
 * Walks a civilian back and forth while its Civilian component reports it alive. One cycle waits 5
 * seconds, replays the current walk clip and tweens local x by +movingOffset over 4 seconds. It
 * then flips the sprite, tweens back by the same offset, flips again and shows the idle sprite,
 * taking about 13 seconds in all. Aliveness is checked before each move and flip, so a civilian
 * killed mid-cycle starts no new move, but the loop ends only when it next reaches its top. This
 * component must sit on the same object as Civilian.
 */
using UnityEngine;
using System.Collections;

public class CivilianMoveAnimHandler : MonoBehaviour {

    public GameObject enemy;
    public tk2dSpriteAnimator anim;
    public float movingOffset = 400;
	// Use this for initialization
	void Start () 
    {
        // Started by name, so StopCoroutine("animRoutine") can stop it.
        StartCoroutine("animRoutine");
	}

    IEnumerator animRoutine()
    {
        // The clip is stopped so the walk plays only while the civilian is moving.
        anim.Stop();
        if (enemy != null)
        {
            enemy.GetComponent<tk2dSprite>().spriteId = 28;
        }
        while (GetComponent<Civilian>().isAlive)
        {
            yield return new WaitForSeconds(5);
            if (anim != null)
            {
                // Replaying the clip that is already current restarts the walk; only the three
                // named clips are handled.
                if (anim.CurrentClip.name.Equals("MaleStudentWalk") && GetComponent<Civilian>().isAlive)
                {
                    anim.Play("MaleStudentWalk");
                }

                if (anim.CurrentClip.name.Equals("FemaleStudent") && GetComponent<Civilian>().isAlive)
                {
                    anim.Play("FemaleStudent");
                }

                if (anim.CurrentClip.name.Equals("WomenWalk") && GetComponent<Civilian>().isAlive)
                {
                    anim.Play("WomenWalk");
                }
            }
            if (GetComponent<Civilian>().isAlive)
            {
                // "islocal" applies the offset in parent space; for example, local x 100 with
                // offset 400 moves to 500 over 4 seconds at a steady speed.
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + movingOffset, "time", 4f, "easetype", iTween.EaseType.linear, "oncomplete", "flip", "looptype", iTween.LoopType.none, "islocal", true));
            }
            // Waits out the 4-second tween before flipping.
            yield return new WaitForSeconds(4);
            anim.Stop();
            if (GetComponent<Civilian>().isAlive)
            {
                // Negating the local x scale mirrors the sprite so it faces the way back.
                enemy.transform.localScale = new Vector3(enemy.transform.localScale.x * -1, enemy.transform.localScale.y, enemy.transform.localScale.z);
            }
            if (anim.CurrentClip.name.Equals("MaleStudentWalk"))
            {
                anim.Play("MaleStudentWalk");
            }
            else if (anim.CurrentClip.name.Equals("FemaleStudent"))
            {
                anim.Play("FemaleStudent");
            }
            else if (anim.CurrentClip.name.Equals("WomenWalk"))
            {
                anim.Play("WomenWalk");
            }
            if (GetComponent<Civilian>().isAlive)
            {
                // Moves back by the same offset, returning to the starting x.
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x - movingOffset, "time", 4f, "easetype", iTween.EaseType.linear, "oncomplete", "flip", "looptype", iTween.LoopType.none, "islocal", true));
            }
            yield return new WaitForSeconds(4);
            anim.Stop();
            if (GetComponent<Civilian>().isAlive)
            {
                enemy.transform.localScale = new Vector3(enemy.transform.localScale.x * -1, enemy.transform.localScale.y, enemy.transform.localScale.z);
            }

            if (enemy != null)
            {
                // The idle sprite is looked up by name on each cycle.
                enemy.GetComponent<tk2dSprite>().spriteId = enemy.GetComponent<tk2dSprite>().GetSpriteIdByName("idle");
            }
        }
    }

    public void flip()
    {

    }
}
