/*
 * Controls a bystander whose death fails the level. Contact with a live enemy or a part of one,
 * with bullets, with other civilians or with spikes calls die, and a balloon shot calls
 * attachBallon. die acts only once: it switches to the ragdoll, shows the blast and opens the
 * level fail panel. attachBallon shrinks the civilian and freezes its ragdoll parts so the balloon
 * shot can take it. CivilianBodyPart and CivilianHead forward their own contacts to these same two
 * methods.
 */
using UnityEngine;

public class Civilian : MonoBehaviour
{
    public bool isAlive = true;
	public GameObject animatedEnemy;
	public GameObject Chair;
	public GameObject table;
	public GameObject ragdoll;
    public GameObject blast;
    public GameObject eye;
    /// <summary>
    /// These are divisors for the balloon shrink; 7 and 14 give a target scale of about (0.143,
    /// 0.071).
    /// </summary>
    public float scaleFactorX = 7;
    public float scaleFactorY = 14;
    void Start()
    {
        // Only objects present at Start are ignored; ones spawned later still collide.
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Civilian"))
        {
            Physics2D.IgnoreCollision(collider2D, obj.collider2D);
        }
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("enemy"))
        {
            Physics2D.IgnoreCollision(collider2D, obj.collider2D);
        }
    }

    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag == "enemy")
        {
            // A dead enemy, or a ragdoll part whose enemyObj is dead, does not kill the civilian.
            if (colObj.gameObject.GetComponent<Enemy>() != null && colObj.gameObject.GetComponent<Enemy>().isAlive
                || (colObj.gameObject.GetComponent<RagDollBodyPart>() != null && colObj.gameObject.GetComponent<RagDollBodyPart>().enemyObj.isAlive)
                || (colObj.gameObject.GetComponent<RagdollHead>() != null && colObj.gameObject.GetComponent<RagdollHead>().enemyObj.isAlive))
            {
                die();
            }  
        }

        if (colObj.gameObject.tag == "BaloonShot")
        {

            // Tutorial step 6 advances only once, because the stored preference flag blocks later
            // balloon hits from advancing it again.
            if (!PreferenceManager.getHasTutorialPlayed(6) && GameObject.FindGameObjectWithTag("TutorialHandler") != null
                && GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 6)
            {

                GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);

                PreferenceManager.setTutorialPlayed(6);
            }
            attachBallon(colObj);
        }

		if (colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag == "Civilian") {
			
			// Chair and table are optional and are shown only when assigned.
			if (Chair != null) {
				Chair.SetActive (true);
			}
			if (table != null) {
				table.SetActive (true);
			}

			die();
		}
		
		if (colObj.gameObject.tag == "Spikes") {
			if (Chair != null) {
				Chair.SetActive (true);
			}
			if (table != null) {
				table.SetActive (true);
			}
			die ();
		}
    }

    public void attachBallon(Collision2D colObj)
    {
        // Scales over 2 seconds toward (1/scaleFactorX, 1/scaleFactorY, 0).
        iTween.ScaleTo(gameObject, new Vector3(1 / scaleFactorX, 1 / scaleFactorY, 0), 2);
        // The BaloonShot object must carry a BubbleShotBullet component.
        colObj.gameObject.GetComponent<BubbleShotBullet>().attachBaloon(gameObject);
        // The ragdoll parts are made kinematic with their colliders off before the ragdoll is
        // shown, so it neither falls nor collides.
        enablePhysics(false);
        ActivateRagDoll();
    }

    #region CIVILIAN BLAST AND DIE FUNCTION

    public void die()
    {
        // This guard means repeated calls, for example from several body parts hit at once, open
        // the fail panel only once.
        if (isAlive == true)
        {
            ActivateRagDoll();
            isAlive = false;
            GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
            blast.SetActive(true);
        }
    }
    #endregion

    public void ActivateRagDoll()
    {
        // The root body stops simulating and colliding; from here on, the ragdoll children carry
        // the physics.
        rigidbody2D.isKinematic = true;
        rigidbody2D.gravityScale = 0;
        collider2D.enabled = false;
        ragdoll.SetActive(true);
        blast.SetActive(true);
        animatedEnemy.SetActive(false);
    }

    public void enablePhysics(bool status)
    {
        // true lets each direct ragdoll child simulate and collide; false freezes them and
        // disables their colliders.
        for (int i = 0; i < ragdoll.transform.childCount; i++)
        {

            ragdoll.transform.GetChild(i).gameObject.rigidbody2D.isKinematic = !status;
            ragdoll.transform.GetChild(i).gameObject.collider2D.enabled = status;

        }
    }
}
