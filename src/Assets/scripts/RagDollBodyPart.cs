/*
 * When a Bullet-tagged object hits this ragdoll part while its enemy is alive, kills that enemy.
 */
using UnityEngine;

public class RagDollBodyPart : MonoBehaviour
{
    public Enemy enemyObj;

    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag == "Bullet" && enemyObj.isAlive)
        {
            enemyObj.kill();
        }
    }
}
