/*
 * Forwards collisions of one civilian ragdoll part to its owning Civilian. Contact with a live
 * enemy or enemy part, with spikes or with a bullet calls die, and a balloon shot calls
 * attachBallon; civilian must be assigned.
 */
using UnityEngine;

public class CivilianBodyPart : MonoBehaviour {
    public Civilian civilian;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag == "enemy")
        {
            // This is the same liveness test Civilian uses: only a live enemy, or a part whose
            // enemyObj is alive, kills.
            if (colObj.gameObject.GetComponent<Enemy>() != null && colObj.gameObject.GetComponent<Enemy>().isAlive 
                || (colObj.gameObject.GetComponent<RagDollBodyPart>() != null && colObj.gameObject.GetComponent<RagDollBodyPart>().enemyObj.isAlive)
                || (colObj.gameObject.GetComponent<RagdollHead>() != null && colObj.gameObject.GetComponent<RagdollHead>().enemyObj.isAlive))
            {
                civilian.die();
            }   
        }

        if (colObj.gameObject.tag == "Spikes")
        {
            civilian.die();
        }

		if (colObj.gameObject.tag == "Bullet") {
			civilian.die ();
		}

        if (colObj.gameObject.tag == "BaloonShot")
        {
            civilian.attachBallon(colObj);
        }
    }
}
