/*
 * Fires one pooled bullet per call from FirePosition toward child 0, pushed by an impulse of
 * bulletSpeed, until shotCounter reaches maxShots. Each shot copies both counts to the HUD, which
 * shows x(maxShots − shotCounter): with maxShots 5, the fifth shot shows x0, and a sixth call only
 * starts the HUD's out-of-bullets fade.
 */
using UnityEngine;

public class KnifeGun : MonoBehaviour
{
    public int maxShots;
    public Bullet BulletPrefab;
    public int shotCounter;
    public float bulletSpeed;
    public HUDScript mHud;

    public void FireBullet()
    {
        Vector3 pos = (transform.GetChild(0).position - transform.position).normalized;
        var lookDir = new Vector2(pos.x, pos.y);
        if (maxShots > shotCounter)
        {
            shotCounter++;
            Constant.isBulletsRefilled = false;
            Vector3 firePos = transform.FindChild("FirePosition").position;
            Bullet bullet = ObjectPool.Spawn(BulletPrefab, firePos);
            bullet.resetBullet();
            bullet.rigidbody2D.AddForce(lookDir * bulletSpeed, ForceMode2D.Impulse);
            Constant.totalBullets++;
            mHud.maxBullets = maxShots;
            mHud.counterBullet = shotCounter;
            mHud.FireBulletButtonPressed();
        }
        else
        {
            mHud.startFading();
        }
    }
}
