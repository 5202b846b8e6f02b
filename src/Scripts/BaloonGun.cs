/*
 * Fires balloon shots until the gun's limit is used up. FireBullet aims along the line from the
 * gun to its first child and spawns a BubbleShotBullet from the pool at the FirePosition child,
 * then gives it an impulse. It also fires any active side guns and updates the shared counters and
 * the HUD. Once counterBullet reaches maxBullets, it asks the HUD to fade instead.
 */
using UnityEngine;

public class BaloonGun : MonoBehaviour
{
  	public int maxBullets; //no of bullets based on the levels and bought any bullets that are resued.

	public BubbleShotBullet BulletPrefab;
	
	public int counterBullet;
	public float bulletSpeed;
	private float AngleOffset;

    [SerializeField]
    GameObject top1;

    [SerializeField]
    GameObject top2;

    public HUDScript mHud;
	// Use this for initialization
	void Start () 
    {
    }

    public void FireBullet()
    {
        // The direction is normalized, so bulletSpeed alone sets the size of the impulse.
        Vector3 pos = (gameObject.transform.GetChild(0).position - transform.position).normalized;

        var lookDir = new Vector2(pos.x, pos.y);
		// With maxBullets 3, the first three calls fire and the fourth goes to the else branch.
		if (maxBullets > counterBullet) {
			counterBullet++;
			Constant.isBulletsRefilled = false;

			Vector3 firePos = gameObject.transform.FindChild("FirePosition").position;
			BubbleShotBullet bullet = ObjectPool.Spawn(BulletPrefab, firePos);
			// The impulse sets the speed at once: the resulting velocity is lookDir times
			// bulletSpeed divided by the bullet body's mass.
			bullet.rigidbody2D.AddForce(lookDir * bulletSpeed, ForceMode2D.Impulse);
            fireSubGun(top1);
            fireSubGun(top2);
            Constant.totalBullets++;
            mHud.updateHudText();
            
            if (Constant.isMusicEnabled)
            {
                audio.Play();
            }
            // The HUD's copies of the limit and count are refreshed before FireBulletButtonPressed
            // is called.
            mHud.maxBullets = maxBullets;
            mHud.counterBullet = counterBullet;
            mHud.FireBulletButtonPressed();

		} else {
			//fire the max Bull poup. 
			mHud.startFading();
			Constant.enableBulletAnimation = true;
		}
	}

    public void fireSubGun(GameObject gun)
    {
        // An inactive side gun is skipped; an active one needs a SubFireScript component.
        if(gun.activeSelf)
        {
            gun.GetComponent<SubFireScript>().Fire();
        }
    }
}
