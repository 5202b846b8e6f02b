/*
 * Runs a grenade that explodes either on a timer or after sticking to what it hits. Start arms the
 * DefaultTimeToexplode fallback. A hit on the hero, on a Ballon, or on an enemy-tagged object
 * without an Enemy component sets isHit, drops the grenade's physics, starts the delayed bulletHit
 * blast and, after 0.1 seconds, parents the grenade to the target. An Enemy hit instead ragdolls
 * that enemy and may finish tutorial step 5, leaving the grenade free. Both paths end in
 * Explosive.explode, and isHit keeps the timer from starting a second blast.
 */
using UnityEngine;
using System.Collections;

public class Gernade : MonoBehaviour {
   
    public float delayBeforeExplode;
    public Explosive explosive;
    public bool isExploding = false;
    private bool isHit = false;
    public float DefaultTimeToexplode;  
    
	void Start () 
    {
        StartCoroutine(normalExplode());
	}

    IEnumerator normalExplode()
    {
        yield return new WaitForSeconds(DefaultTimeToexplode);
        // A grenade that has already stuck has isHit set, so the timer does nothing.
        if (!isHit)
        {
            defaultExplode();
        }
    }

    void OnCollisionEnter2D(Collision2D colObj)
    {
        // Contacts after the first accepted hit are ignored.
        if (!isHit)
        {
            if (colObj.gameObject.tag == "Hero" || colObj.gameObject.tag == "enemy" || colObj.gameObject.GetComponent<Ballon>() != null)
            {
                // Enemy hits do not set isHit, so the grenade can still hit something else or
                // explode on the timer.
                if (colObj.gameObject.GetComponent<Enemy>() != null)
                {
                    colObj.gameObject.GetComponent<Enemy>().ActivateRagDoll();
                    
                    if(GameObject.FindGameObjectWithTag("TutorialHandler") != null && 
                        !PreferenceManager.getHasTutorialPlayed(5) && 
                        GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 5)
                    {
                        // Finishing step 5 records it as played and hides the tutorial handler
                        // object.
                        PreferenceManager.setTutorialPlayed(5);
                        GameObject.FindGameObjectWithTag("TutorialHandler").SetActive(false);

                    }
                }
                else if (!isHit)
                {
                    isHit = true;
                    Destroy(rigidbody2D);

                    collider2D.enabled = false;
                    // isHit is already true when bulletHit checks it, so the timed blast goes
                    // ahead.
                    StartCoroutine(bulletHit());

                    // Parenting to the target waits 0.1 seconds after the contact.
                    StartCoroutine(stop(colObj.transform, 0.1f));
                }
            }
        }
    }

    IEnumerator stop(Transform parent, float delay)
    {
        
        yield return new WaitForSeconds(delay);
        isHit = true;
        Destroy(rigidbody2D);

        collider2D.enabled = false;

        transform.parent = parent;

        if (parent.gameObject.GetComponent<Ballon>() != null)
        {
            // Counter-scales against the balloon: a parent scale of (2, 4) gives a local scale of
            // (0.5, 0.25), keeping the grenade's size on screen.
            transform.localScale = new Vector3(1 / parent.transform.localScale.x, 1 / parent.transform.localScale.y, 1);
        }
    }

    IEnumerator bulletHit()
    {
        if (isHit)
        {
            // After sticking, the grenade waits delayBeforeExplode seconds before the blast
            // starts.
            yield return new WaitForSeconds(delayBeforeExplode);
            Destroy(rigidbody2D);
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            explosive.gameObject.SetActive(true);

            // Only a balloon parent is released; any other parent keeps the grenade attached.
            if (transform.parent.gameObject.GetComponent<Ballon>() != null)
            {
                transform.parent = null;
            }

            StartCoroutine(explosive.explode());

        }
    }

    void defaultExplode()
    {
        // Marks the grenade as hit, so contacts during the blast are ignored and the hit path
        // cannot start again.
        isHit = true;
        Destroy(rigidbody2D);
        collider2D.enabled = false;
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        // Activating the explosive child turns on its collider and contact handling for the blast.
        explosive.gameObject.SetActive(true);
        StartCoroutine(explosive.explode());
    }

}
