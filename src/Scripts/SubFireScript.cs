/*
 * Shoots one pooled bullet from its own position toward its first child with an impulse of
 * bulletSpeed; it keeps no count and never touches the HUD.
 */
using UnityEngine;

public class SubFireScript : MonoBehaviour
{
    public Bullet BulletPrefab;
    public float bulletSpeed;

    public void Fire()
    {
        Vector3 pos = (transform.GetChild(0).position - transform.position).normalized;
        Bullet bullet = ObjectPool.Spawn(BulletPrefab, transform.position);
        bullet.resetBullet();
        bullet.rigidbody2D.AddForce(new Vector2(pos.x, pos.y) * bulletSpeed, ForceMode2D.Impulse);
    }
}
