/*
 * A Bullet hit on a live enemy's head counts one headshot and kills the enemy; a dead enemy's head
 * counts nothing.
 */
using UnityEngine;

public class RagdollHead : MonoBehaviour
{
    public Enemy enemyObj;

    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag == "Bullet" && enemyObj.isAlive)
        {
            Constant.totalHeadShotsCount++;
            enemyObj.kill();
        }
    }
}
