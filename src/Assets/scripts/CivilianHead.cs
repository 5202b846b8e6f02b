/*
 * Head of a civilian ragdoll: it forwards deadly contacts and balloon shots to the owning Civilian
 * in the same way the body parts do. A bullet hit also switches off the head's DistanceJoint2D,
 * and each contact with a reflecting wall adds 10 to the head's mass.
 */
using UnityEngine;

public class CivilianHead : MonoBehaviour {

    public Civilian civilian;

    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag == "enemy")
        {
            if (colObj.gameObject.GetComponent<Enemy>() != null && colObj.gameObject.GetComponent<Enemy>().isAlive)
            {
                civilian.die();
            }
            else if ((colObj.gameObject.GetComponent<RagDollBodyPart>() != null && colObj.gameObject.GetComponent<RagDollBodyPart>().enemyObj.isAlive)
                || (colObj.gameObject.GetComponent<RagdollHead>() != null && colObj.gameObject.GetComponent<RagdollHead>().enemyObj.isAlive))
            {
                civilian.die();
            }
        }

        if (colObj.gameObject.tag == "Spikes")
        {
            civilian.die();
        }

		if (colObj.gameObject.tag == "Bullet")
        {
            civilian.die();
			// Disabling the joint lets the head move apart from the body; this object must have a
			// DistanceJoint2D.
			transform.GetComponent<DistanceJoint2D>().enabled = false;
        }

        if (colObj.gameObject.tag == "ReflectingWall") 
        {
            // The added mass builds up with every contact: a head of mass 1 weighs 31 after three
            // hits.
            rigidbody2D.mass += 10;
        }

        if (colObj.gameObject.tag == "BaloonShot")
        {
            civilian.attachBallon(colObj);
        }
    }
}
