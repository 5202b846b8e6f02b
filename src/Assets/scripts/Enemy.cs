/*
 * Handles collisions on an enemy. Almost any contact kills it, which swaps the animated sprite for
 * a ragdoll, shows the blast and reports the kill to GameplayScript. kill acts only once per enemy
 * and raises Constant.enemyKilledCountInOneBullet, while explode, which Explosive calls, skips
 * both the guard and the counter. enablePhysics and disableBulletCollision act on the ragdoll's
 * direct children.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	
	public bool isAlive = true;
	public GameObject ragDol;
    public GameObject table;
    public GameObject Chair;
    public GameObject Phone;
    public GameObject Lamp;
    public GameObject animatedEnemy;
    public bool bodyShotTaken = false;
    public GameObject blast;
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }
    
    void OnCollisionEnter2D(Collision2D colObj) {
        
        // Contact with another enemy or a head only swaps in the ragdoll here; the kill comes from
        // the next check, which these tags also pass.
        if (colObj.gameObject.tag == "enemy" || colObj.gameObject.tag == "Head")
        {
            animatedEnemy.audio.Play();
            rigidbody2D.isKinematic = true;
            rigidbody2D.gravityScale = 0;
            collider2D.enabled = false;
            ragDol.SetActive(true);
            animatedEnemy.SetActive(false);
            
        }

        // Every tag except ConcreteWall kills, including bullets, spikes, other enemies and
        // balloon shots.
        if (colObj.gameObject.tag != "ConcreteWall")
        {
            animatedEnemy.audio.Play();
            // Removing the iTween component stops any tween still moving this enemy.
            Destroy(gameObject.GetComponent<iTween>());
            if (table != null)
            {
                table.SetActive(true);
            }
            if (Chair != null)
            {
                Chair.SetActive(true);
            }
            if (Phone != null)
            {
                Phone.SetActive(true);
            }
            if (Lamp != null)
            {
                Lamp.SetActive(true);
            }

            kill();
        }

        if (colObj.gameObject.tag == "BaloonShot")
        {
            // This runs after kill, so a balloon-shot enemy is already a ragdoll when it shrinks
            // toward 0.05 scale over 2 seconds.
            iTween.ScaleTo(gameObject, new Vector3(0.05f, 0.05f, 0), 2);
        }
    }
    
    public void kill()
    {
		// This guard stops one enemy from counting twice in enemyKilledCountInOneBullet or
		// reporting its kill twice.
		if (isAlive) {
			isAlive = false;
            blast.SetActive(true);
			Constant.enemyKilledCountInOneBullet++;
			rigidbody2D.isKinematic = true;
            rigidbody2D.gravityScale = 0;
            collider2D.enabled = false;
            ragDol.SetActive(true);
            animatedEnemy.SetActive(false);
			OnEnemyKilled();
		}
	}

    public void explode()
    {
        // There is no isAlive check here; Explosive checks isAlive before calling, so a blast
        // reports each enemy once.
        isAlive = false;
        blast.SetActive(true);
        collider2D.enabled = false;
        transform.GetComponent<Rigidbody2D>().gravityScale = 0f;
        ragDol.SetActive(true);
        animatedEnemy.SetActive(false);
        rigidbody2D.isKinematic = true;
        rigidbody2D.gravityScale = 0;
        OnEnemyKilled();
    }
    
    IEnumerator hideBlood()
    {
        yield return new WaitForSeconds(1);
    }
    
    public void ActivateRagDoll()
    {
        rigidbody2D.isKinematic = true;
        rigidbody2D.gravityScale = 0;
        collider2D.enabled = false;
        ragDol.SetActive(true);
        animatedEnemy.SetActive(false);
    }
    
    /// <summary>
    /// true lets the ragdoll parts simulate and collide; false freezes them and disables their
    /// colliders.
    /// </summary>
    public void enablePhysics(bool status)
    {
        for (int i = 0; i < ragDol.transform.childCount; i++)
        {
           
            ragDol.transform.GetChild(i).gameObject.rigidbody2D.isKinematic = !status;
            ragDol.transform.GetChild(i).gameObject.collider2D.enabled = status;

        }
    }
    
    public void OnEnemyKilled()
    {
        
        GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().OnEnemyKilled();
    }

    public void disableBulletCollision(Collider2D bulletCollider)
    {
        // Only direct children are covered; deeper parts still collide with the bullet.
        for (int i = 0; i < ragDol.transform.childCount; i++)
        {

            Physics2D.IgnoreCollision(bulletCollider, ragDol.transform.GetChild(i).collider2D);
        }
    }
}
