using UnityEngine;
using Xunit;

public class BulletTests : GameTest
{
    [Fact]
    public void SpawnedBulletIsResetFacesItsVelocityAndGoesAfterTwoSeconds()
    {
        Start(Constant.Guns.Pistol);
        Bullet bullet = Shoot(new Vector3(0, 200, 0), 0, 100);
        Assert.Equal(Color.red.r, bullet.renderer.material.color.r);
        Assert.Equal(Color.red.g, bullet.renderer.material.color.g);
        Assert.Equal(3, bullet.BulletProperties.MaxBulletHits);
        Engine.Run(1);
        Assert.Equal(90f, bullet.transform.localRotation.z, 3);
        Assert.Equal(300f, bullet.transform.position.y, 1);
        bullet.resetBullet();
        Assert.Equal(0f, bullet.rigidbody2D.velocity.y);
        Engine.Run(1.9f);
        Assert.True(bullet.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(bullet.gameObject.activeSelf);
    }

    [Fact]
    public void ReflectingWallsCountHitsUntilMaxBulletHits()
    {
        Start(Constant.Guns.Pistol);
        for (int i = 1; i <= 3; i++)
        {
            Scene.Body(Scene.Make("Wall" + i, "ReflectingWall", null, 100, 100 * i), 10).AddComponent<AudioSource>();
        }
        Bullet bullet = Shoot(new Vector3(100, 40, 0), 0, 600);
        Engine.Run(0.3f);
        Assert.True(bullet.gameObject.activeSelf);
        Assert.True(Find<AudioSource>("Wall1").isPlaying);
        Engine.Run(0.2f);
        Assert.False(bullet.gameObject.activeSelf);
    }

    [Fact]
    public void GlassWallBreaksAndTheBulletGoes()
    {
        Start(Constant.Guns.Pistol);
        GameObject mirror = Scene.Body(Scene.Make("Mirror", "GlassWall", null, 100, 100), 10);
        mirror.AddComponent<MirrorScript>().anim = mirror.AddComponent<tk2dSpriteAnimator>();
        GameObject box = Scene.Body(Scene.Make("Box", "GlassWall", null, 100, 200), 10);
        box.AddComponent<WoodenBoxScript>().anim = box.AddComponent<tk2dSpriteAnimator>();
        Bullet first = Shoot(new Vector3(100, 40, 0), 0, 600);
        Engine.Run(0.2f);
        Assert.False(first.gameObject.activeSelf);
        Assert.True(mirror.GetComponent<tk2dSpriteAnimator>().Playing);
        Assert.False(mirror.collider2D.enabled);
        Bullet second = Shoot(new Vector3(100, 40, 0), 0, 600);
        Engine.Run(0.3f);
        Assert.False(second.gameObject.activeSelf);
        Assert.Equal("WoodenBoxBreak", box.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
    }

    [Fact]
    public void BulletHittingTheHeroFailsTheLevel()
    {
        Start(Constant.Guns.Pistol);
        Shoot(new Vector3(0, 100, 0), 0, -600);
        Engine.Run(0.2f);
        Assert.True(Find<HUDScript>("HUD").levelFailPanel.activeSelf);
        Assert.True(Constant.isGamePaused);
    }
}
