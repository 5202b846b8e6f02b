/*
 * Follows the knife gun's rule with counterBullet against maxBullets: each shot spawns a pooled
 * bullet at FirePosition, adds to Constant.totalBullets and refreshes the HUD, while an empty gun
 * fades the HUD popup.
 */
using UnityEngine;

public class Pistol : MonoBehaviour
{
    public int maxBullets;
    public Bullet BulletPrefab;
    public int counterBullet;
    public float bulletSpeed;
    public HUDScript mHud;

    public void FireBullet()
    {
        // The direction is the unit vector from the gun to its first child, so it turns with the
        // gun; an unrotated muzzle at (1, 0) gives (1, 0).
        Vector3 pos = (transform.GetChild(0).position - transform.position).normalized;
        var lookDir = new Vector2(pos.x, pos.y);
        if (maxBullets > counterBullet)
        {
            counterBullet++;
            Constant.isBulletsRefilled = false;
            Vector3 firePos = transform.FindChild("FirePosition").position;
            Bullet bullet = ObjectPool.Spawn(BulletPrefab, firePos);
            bullet.resetBullet();
            bullet.rigidbody2D.AddForce(lookDir * bulletSpeed, ForceMode2D.Impulse);
            Constant.totalBullets++;
            mHud.maxBullets = maxBullets;
            mHud.counterBullet = counterBullet;
            mHud.FireBulletButtonPressed();
        }
        else
        {
            mHud.startFading();
        }
    }
}
