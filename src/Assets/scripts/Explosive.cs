/*
 * Turns an object into a delayed blast. explode shows the blast effect, detaches the object and
 * shakes it for delayBeforeExplode seconds. It then widens the CircleCollider2D to rediousOfImpact
 * in steps over explodeTime and destroys the object. Touched live enemies explode and a touched
 * hero fails the level only in the widening phase, while isExploding is set. A bullet hit starts
 * explode, and Gernade also starts it directly.
 */
using UnityEngine;
using System.Collections;

public class Explosive : MonoBehaviour {

    public float rediousOfImpact  ;
    public float delayBeforeExplode;  
    public float explodeTime ;

    private bool isExploding = false;

    public GameObject blast;

	// Use this for initialization
	void Start () {
	
	}

    public IEnumerator explode()
    {
        if (blast != null)
        {
            blast.SetActive(true);
        }
        transform.parent = null;
        // The shake lasts as long as the wait below, so the growth starts when the shake ends.
        iTween.ShakeRotation(gameObject, new Vector3(0, 0, 1), delayBeforeExplode);
        yield return new WaitForSeconds(delayBeforeExplode);

        // The radius grows in steps of a fifth: rediousOfImpact 100 and explodeTime 1 grow a
        // radius of 0 by 20 every 0.2 seconds, reaching 100 after five steps. A starting radius of
        // 30 takes four steps and ends at 110.
        float integralIncrementInRadius = rediousOfImpact / 5;
        float explodeImpactTimeDelta = explodeTime / 5;
        float explodeDuration = 0;

        CircleCollider2D collider = GetComponent<CircleCollider2D>();
        // This is set only after the delay, so contacts during the shake do no damage.
        isExploding = true;

        while (collider.radius < rediousOfImpact)
        {
            collider.radius += integralIncrementInRadius;
            explodeDuration = explodeDuration + explodeImpactTimeDelta;

            yield return new WaitForSeconds(explodeImpactTimeDelta);
        }

        // The object is destroyed once the radius reaches the limit; a rediousOfImpact of 0 skips
        // the growth and destroys the object right after the delay.
        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag == "Bullet")
        {
            StartCoroutine(explode());
        }

        // Enemy-tagged objects without an Enemy component, and enemies already dead, are ignored.
        if (colObj.gameObject.tag == "enemy" &&
            colObj.gameObject.GetComponent<Enemy>() != null &&
            colObj.gameObject.GetComponent<Enemy>().isAlive &&
            isExploding)
        {
            colObj.gameObject.GetComponent<Enemy>().explode();
            
        }

        if (colObj.gameObject.tag == "Hero" && isExploding)
        {
            GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
        }

    }
}
