/*
 * Tests hits on enemies, civilians and explosives in a started level. Shots go through the gun's
 * Fire message or the Shoot helper, or bullets and grenades are spawned directly. Engine.Run then
 * advances physics and timers before the asserts on isAlive, the active ragdoll, blast and panel
 * objects, and global counters. The level completes when the last enemy dies. Failure is shown by
 * the HUD fail panel after the civilian is shot or the explosive reaches the hero. Two tests also
 * check that a tutorial step advances at most once and is recorded in PreferenceManager.
 */
using UnityEngine;
using Xunit;

public class TargetTests : GameTest
{
    [Fact]
    public void BulletKillsTheEnemyAndTheLastKillCompletesTheLevel()
    {
        Level level = Start(Constant.Guns.Pistol);
        // The second enemy keeps the level incomplete after the level's own enemy dies.
        Enemy second = Scene.Enemy(300, 200).GetComponent<Enemy>();
        level.gun.SendMessage("Fire");
        Engine.Run(1);
        Enemy enemy = level.enemy.GetComponent<Enemy>();
        Assert.False(enemy.isAlive);
        Assert.True(enemy.ragDol.activeSelf && enemy.blast.activeSelf && enemy.table.activeSelf);
        Assert.False(enemy.animatedEnemy.activeSelf);
        // The single bullet counts as killing one enemy.
        Assert.Equal(1, Constant.enemyKilledCountInOneBullet);
        GameplayScript gameplay = Find<GameplayScript>("GameRoot");
        Assert.False(gameplay.isLevelComplete);
        // Exploding the last living enemy completes the level and stores a completion flag queried
        // with (1, 2).
        second.explode();
        Assert.False(second.isAlive);
        Assert.True(gameplay.isLevelComplete);
        Assert.True(PreferenceManager.GetIsLevelComplete(1, 2));
    }

    [Fact]
    public void RagdollOrFloorHitsKillAnEnemyAndABaloonShotShrinksIt()
    {
        Level level = Start(Constant.Guns.Pistol);
        // A floor with a collider sits just below the first enemy at (300, 300).
        Scene.Make("Floor", "Untagged", null, 300, -20).AddComponent<CircleCollider2D>();
        Enemy first = Scene.Enemy(300, 300).GetComponent<Enemy>();
        Enemy second = Scene.Enemy(-300, 300).GetComponent<Enemy>();
        Enemy third = Scene.Enemy(0, 600).GetComponent<Enemy>();
        // The first two enemies start as ragdolls. The shots land at 60 above the first and 60
        // below the second, and the third gets a baloon bullet.
        first.ragDol.SetActive(true);
        second.ragDol.SetActive(true);
        Shoot(new Vector3(300, 360, 0), 0, 0);
        Shoot(new Vector3(-300, 240, 0), 0, 0);
        ObjectPool.Spawn(GameObject.Find("Gun").GetComponent<BaloonGun>().BulletPrefab, new Vector3(0, 600, 0));
        Engine.Run(0.04f);
        // All four enemies must be dead within one 0.04 s step, with exactly one hit counted as a
        // head shot.
        Assert.False(first.isAlive || second.isAlive || third.isAlive || level.enemy.GetComponent<Enemy>().isAlive);
        Assert.Equal(1, Constant.totalHeadShotsCount);
        Engine.Run(2.1f);
        // After 2.1 s the baloon-shot enemy has shrunk to a localScale.x of 0.05, checked to 3
        // decimals.
        Assert.Equal(0.05f, third.transform.localScale.x, 3);
    }

    [Fact]
    public void BulletKillsTheCivilianOnceAndFailsTheLevel()
    {
        Level level = Start(Constant.Guns.Pistol);
        Civilian civilian = level.civilian.GetComponent<Civilian>();
        Shoot(new Vector3(-300, 0, 0), 0, 0);
        Engine.Run(0.04f);
        Assert.False(civilian.isAlive);
        Assert.True(civilian.ragdoll.activeSelf && civilian.blast.activeSelf && Find<HUDScript>("HUD").levelFailPanel.activeSelf);
        Assert.False(civilian.animatedEnemy.activeSelf);
        Assert.True(Constant.isGamePaused);
        // Pause is cleared and die() is called again to prove that a second death does not pause
        // the game a second time.
        Constant.isGamePaused = false;
        civilian.die();
        Assert.False(Constant.isGamePaused);
    }

    [Fact]
    public void CivilianPartsDieByLivingEnemiesAndHeadShotsFreeTheJoint()
    {
        Level level = Start(Constant.Guns.Pistol);
        Civilian civilian = level.civilian.GetComponent<Civilian>();
        civilian.ragdoll.SetActive(true);
        GameObject head = civilian.ragdoll.transform.FindChild("Head").gameObject;
        Scene.Body(Scene.Make("Wall", "ReflectingWall", null, -300, 70), 10);
        Engine.Run(0.04f);
        // Contact with the ReflectingWall body changes the head's mass reading but leaves the
        // civilian alive.
        Assert.Equal(11f, head.rigidbody2D.mass);
        Assert.True(civilian.isAlive);
        // An enemy at y -200 leaves the civilian alive, while one at y -80 kills it.
        Scene.Enemy(-300, -200);
        Engine.Run(0.04f);
        Assert.True(civilian.isAlive);
        Scene.Enemy(-300, -80);
        Engine.Run(0.04f);
        Assert.False(civilian.isAlive);
        // The head joint stays enabled after death, and only the later head shot at (-300, 60)
        // disables it.
        Assert.True(head.GetComponent<DistanceJoint2D>().enabled);
        Shoot(new Vector3(-300, 60, 0), 0, 0);
        Engine.Run(0.04f);
        Assert.False(head.GetComponent<DistanceJoint2D>().enabled);
    }

    [Fact]
    public void BaloonShotLiftsTheCivilianAwayAndMovesTutorialSixOnOnce()
    {
        Level level = Start(Constant.Guns.BubbleGun);
        TutorialHandler tutorial = Scene.Make("Tutorial", "TutorialHandler").AddComponent<TutorialHandler>();
        // A level 6 tutorial with one inactive step lets the test see whether the baloon hit
        // advances it.
        tutorial.level = 6;
        tutorial.steps = new[] { Scene.Inactive("Step1") };
        Civilian civilian = level.civilian.GetComponent<Civilian>();
        BubbleShotBullet prefab = level.gun.GetComponent<BaloonGun>().BulletPrefab;
        BubbleShotBullet shot = ObjectPool.Spawn(prefab, new Vector3(-300, 0, 0));
        Engine.Run(0.04f);
        // One baloon hit shows the step, saves tutorial 6 as played, returns the shot to the pool,
        // hangs the civilian under a Ballon, and makes the first ragdoll child kinematic without
        // killing it.
        Assert.True(tutorial.steps[0].activeSelf);
        Assert.True(PreferenceManager.getHasTutorialPlayed(6));
        Assert.False(shot.gameObject.activeSelf);
        Assert.NotNull(civilian.transform.parent.GetComponent<Ballon>());
        Assert.True(civilian.ragdoll.transform.GetChild(0).gameObject.rigidbody2D.isKinematic);
        Assert.True(civilian.isAlive);
        tutorial.steps[0].SetActive(false);
        Engine.Run(2);
        // After 2 s the lifted civilian is scaled to 1/7 and has risen above y 90.
        Assert.Equal(1 / 7f, civilian.transform.localScale.x, 3);
        Assert.True(civilian.transform.position.y > 90);
        // A second baloon hit must not reopen the step that the test just closed.
        ObjectPool.Spawn(prefab, civilian.transform.position);
        Engine.Run(0.04f);
        Assert.False(tutorial.steps[0].activeSelf);
    }

    [Fact]
    public void CivilianWalksThereAndBackUntilDead()
    {
        GameObject go = Scene.Civilian(-300, 0);
        Civilian civilian = go.GetComponent<Civilian>();
        CivilianMoveAnimHandler walk = go.AddComponent<CivilianMoveAnimHandler>();
        // The walk handler is wired by hand: it gets the animated child, an "idle" sprite name and
        // a current clip named "WomenWalk".
        walk.enemy = civilian.animatedEnemy;
        walk.enemy.AddComponent<tk2dSprite>().spriteNames.Add("idle");
        walk.anim = walk.enemy.AddComponent<tk2dSpriteAnimator>();
        walk.anim.CurrentClip = new tk2dSpriteAnimationClip { name = "WomenWalk" };
        Engine.Run(7);
        Assert.InRange(go.transform.localPosition.x, -200, 0);
        Assert.True(walk.anim.Playing);
        Engine.Run(2.02f);
        // At 9.02 s the civilian reaches x 100 and is flipped to scale -1. Four seconds later it
        // is back at -300 facing right.
        Assert.Equal(100f, go.transform.localPosition.x, 1);
        Assert.Equal(-1f, walk.enemy.transform.localScale.x);
        Engine.Run(4);
        Assert.Equal(-300f, go.transform.localPosition.x, 1);
        Assert.Equal(1f, walk.enemy.transform.localScale.x);
        // Once the civilian is dead, ten more seconds must leave it where it stopped.
        civilian.isAlive = false;
        Engine.Run(10);
        Assert.Equal(-300f, go.transform.localPosition.x, 1);
    }

    [Fact]
    public void BulletSetsOffTheExplosiveWhichReachesEnemiesAndTheHero()
    {
        Level level = Start(Constant.Guns.Pistol);
        // The enemy is 100 units above the barrel, inside the 140 radius of impact set below.
        level.enemy.transform.position = new Vector3(150, 100, 0);
        GameObject barrel = Scene.Make("Barrel", "Barrel", null, 150, 0);
        barrel.AddComponent<CircleCollider2D>().radius = 10;
        Explosive explosive = barrel.AddComponent<Explosive>();
        explosive.rediousOfImpact = 140;
        explosive.explodeTime = 0.5f;
        explosive.delayBeforeExplode = 0.2f;
        explosive.blast = Scene.Inactive("Blast", "Untagged", barrel);
        level.gun.SendMessage("Fire");
        // At 0.3 s the blast is visible but the enemy is still alive. By 1.3 s the enemy is dead,
        // the fail panel is shown and the barrel object is destroyed.
        Engine.Run(0.3f);
        Assert.True(explosive.blast.activeSelf);
        Assert.True(level.enemy.GetComponent<Enemy>().isAlive);
        Engine.Run(1);
        Assert.False(level.enemy.GetComponent<Enemy>().isAlive);
        Assert.True(Find<HUDScript>("HUD").levelFailPanel.activeSelf);
        Assert.Null(GameObject.Find("Barrel"));
    }

    [Fact]
    public void GrenadeExplodesAloneOrSticksToTheHeroAndRagdollsAnEnemy()
    {
        Level level = Start(Constant.Guns.ShotGun);
        Gernade prefab = level.gun.GetComponent<GrenadeGun>().GrenadePrefab;
        // One grenade falls freely from y 500, while the other starts at y 30, close enough to
        // stick to the hero.
        Gernade alone = (Gernade)Object.Instantiate(prefab, new Vector3(0, 500, 0), new Quaternion());
        Gernade onHero = (Gernade)Object.Instantiate(prefab, new Vector3(0, 30, 0), new Quaternion());
        Engine.Run(0.2f);
        Assert.Equal(level.hero.transform, onHero.transform.parent);
        // The grenade on the hero explodes by 0.6 s. The free one explodes by 3.1 s and hides its
        // sprite.
        Engine.Run(0.4f);
        Assert.True(onHero.explosive.gameObject.activeSelf);
        Assert.False(alone.explosive.gameObject.activeSelf);
        Engine.Run(2.5f);
        Assert.True(alone.explosive.gameObject.activeSelf);
        Assert.False(alone.GetComponent<SpriteRenderer>().enabled);
        Engine.Run(1);
        // After one more second the explosive is destroyed, and a destroyed Unity object converts
        // to false.
        Assert.False(alone.explosive);
        GameObject tutorial = Scene.Make("Tutorial", "TutorialHandler");
        tutorial.AddComponent<TutorialHandler>().level = 5;
        // A grenade at the enemy's position ragdolls it, deactivates the level 5 tutorial object
        // and saves tutorial 5 as played.
        Object.Instantiate(prefab, new Vector3(300, 0, 0), new Quaternion());
        Engine.Run(0.04f);
        Assert.True(level.enemy.GetComponent<Enemy>().ragDol.activeSelf);
        Assert.False(tutorial.activeSelf);
        Assert.True(PreferenceManager.getHasTutorialPlayed(5));
    }
}
