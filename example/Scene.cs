// The objects the game's scenes would hold, built in code (there are no scene files here), with the
// scripts' fields wired the way a scene wires them. Prefabs are inactive objects the host keeps.
using UnityEngine;

public class Level
{
    /// <summary>
    /// These are the objects the example pokes at, and BuildLevel fills every one of them.
    /// </summary>
    public GameObject hero, eye, gun, hud, fireButton, enemy, civilian;
}

public static class Scene
{
    /// <summary>
    /// The tag and parent are set before the local position, so x and y are relative to the parent,
    /// or to the world when parent is null; z is always 0.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Prefabs and hidden panels are built this way: made like any other object, then switched off
    /// before any frame runs.
    /// </summary>
    public static GameObject Inactive(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = Make(name, tag, parent, x, y);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Gives the object a 2D rigid body and a circle collider of the given radius, which the
    /// OnCollisionEnter2D handlers on ragdoll parts need.
    /// </summary>
    public static GameObject Body(GameObject go, float radius)
    {
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>().radius = radius;
        return go;
    }

    // A press at the screen point, held for a few frames, then released.
    public static void Touch(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        // Scripts that poll Input.GetMouseButton(0) see the press for 0.1 s of frames and the
        // release for the 0.2 s after.
        Input.mouseDown = true;
        Engine.Run(0.1f);
        Input.mouseDown = false;
        Engine.Run(0.2f);
    }

    public static Level BuildLevel(Constant.Guns gunType)
    {
        Level level = new Level();
        // Scripts look these objects up by tag or by name, so the strings passed here are part of
        // the wiring.
        Make("Main Camera", "MainCamera").AddComponent<Camera>();
        level.hud = Make("HUD", "HUD");
        HUDScript hud = level.hud.AddComponent<HUDScript>();
        // Each gun copies its own maximum into the HUD when it fires, so this five matters only
        // before the first shot.
        hud.maxBullets = 5;
        hud.txtScore = Make("txtScore", "Untagged", level.hud).AddComponent<TextMesh>();
        hud.txtBullets = Make("txtBullets", "Untagged", level.hud).AddComponent<TextMesh>();
        hud.refillPanel = Inactive("RefillPanel", "Untagged", level.hud);
        hud.outOfBulletsPopup = Inactive("OutOfBulletsPopup", "Untagged", level.hud);
        // HUDScript.fadeOut reads this popup's renderer material, so the popup needs a Renderer.
        hud.outOfBulletsPopup.AddComponent<Renderer>();
        hud.levelFailPanel = Inactive("LevelFailPanel", "Untagged", level.hud);
        GameObject selectedGun = Make("SelectedGun", "FireGun", level.hud, -250, -200);
        selectedGun.AddComponent<tk2dSprite>();
        // Both HUD buttons get 60 by 60 box colliders at the same height, with btnFire 70 units
        // left of SelectedGun.
        selectedGun.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
        level.fireButton = Make("btnFire", "FireButton", level.hud, -320, -200);
        level.fireButton.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
        // GameplayScript gets the same HUD that the guns write to.
        Make("GameRoot", "GameRoot").AddComponent<GameplayScript>().hud = hud;
        GameObject sound = Make("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();

        // The hero's children are made in a fixed order, Body first and then Gun, because
        // HUDScript.updateBulletStatus takes the Hero-tagged object's child at index 1 as the gun.
        level.hero = Body(Make("Hero", "Hero"), 30);
        level.eye = Make("HeroEye", "Untagged", Make("Body", "Untagged", level.hero), 10, 40);
        // The eye sprite has three frames; Program prints spriteNames[spriteId] to show which one
        // is current.
        level.eye.AddComponent<tk2dSprite>().spriteNames.AddRange(new[] { "eye_01", "eye_02", "eye_03" });
        level.gun = Make("Gun", "Untagged", level.hero);
        level.gun.AddComponent<AudioSource>();
        // Muzzle must be the gun's first child, because the guns aim along the line from the gun
        // to child 0, here one unit along local x; FirePosition, 40 units out, is found by name as
        // the spawn point.
        Make("Muzzle", "Untagged", level.gun, 1, 0);
        Make("FirePosition", "Untagged", level.gun, 40, 0);
        Make("2RedLight", "Untagged", level.gun);
        PlayerControlScript player = level.gun.AddComponent<PlayerControlScript>();
        player.gunType = gunType;
        player.fireButton = level.fireButton;
        // Fields set through Engine.SetField are named by string, so renaming the field in its
        // script breaks this wiring without a compile error.
        Engine.SetField(player, "bulletsRefillButton", Make("btnRefill", "Button", level.hud));

        // One Bullet prefab serves the pistol, the knife gun and both sub guns; its Bullet tag is
        // what the ragdoll parts check before calling kill.
        Bullet bullet = BulletPrefab();
        // All four gun scripts sit on the one gun object with five shots each; gunType decides
        // which one HUDScript.updateBulletStatus resets.
        Pistol pistol = level.gun.AddComponent<Pistol>();
        pistol.maxBullets = 5;
        pistol.BulletPrefab = bullet;
        pistol.bulletSpeed = 600;
        pistol.mHud = hud;
        KnifeGun knife = level.gun.AddComponent<KnifeGun>();
        knife.maxShots = 5;
        knife.BulletPrefab = bullet;
        knife.bulletSpeed = 600;
        knife.mHud = hud;
        GrenadeGun grenadeGun = level.gun.AddComponent<GrenadeGun>();
        grenadeGun.maxBullets = 5;
        grenadeGun.GrenadePrefab = GrenadePrefab();
        grenadeGun.bulletSpeed = 600;
        grenadeGun.mHud = hud;
        BaloonGun baloonGun = level.gun.AddComponent<BaloonGun>();
        baloonGun.maxBullets = 5;
        baloonGun.BulletPrefab = BubblePrefab();
        baloonGun.bulletSpeed = 600;
        baloonGun.mHud = hud;
        foreach (string top in new[] { "top1", "top2" })
        {
            // BaloonGun's top1 and top2 are inactive sub guns placed 40 out and 20 up, each with
            // its own Muzzle as child 0, because SubFireScript aims the same way the guns do.
            GameObject subGun = Inactive(top, "Untagged", level.gun, 40, 20);
            Make("Muzzle", "Untagged", subGun, 1, 0);
            SubFireScript subFire = subGun.AddComponent<SubFireScript>();
            subFire.BulletPrefab = bullet;
            subFire.bulletSpeed = 600;
            Engine.SetField(baloonGun, top, subGun);
        }

        // The enemy stands 300 units right of the hero and the civilian 300 units left.
        level.enemy = Enemy(300, 0);
        level.civilian = Civilian(-300, 0);
        return level;
    }

    public static GameObject Enemy(float x, float y)
    {
        // The lowercase enemy tag is the one GameplayScript and AirstrikeScript search for; the
        // ragdoll parts carry it too but have no Enemy component, so those searches skip them.
        GameObject go = Body(Make("Enemy", "enemy", null, x, y), 20);
        Enemy enemy = go.AddComponent<Enemy>();
        enemy.animatedEnemy = Make("AnimatedEnemy", "Untagged", go);
        enemy.animatedEnemy.AddComponent<AudioSource>();
        // The ragdoll starts hidden; its head and leg route Bullet hits to this Enemy's kill, and
        // the head also counts a headshot.
        enemy.ragDol = Inactive("Ragdoll", "Untagged", go);
        Body(Make("Head", "enemy", enemy.ragDol, 0, 60), 5).AddComponent<RagdollHead>().enemyObj = enemy;
        Body(Make("Leg", "enemy", enemy.ragDol, 0, -60), 5).AddComponent<RagDollBodyPart>().enemyObj = enemy;
        enemy.blast = Inactive("Blast", "Untagged", go);
        enemy.table = Inactive("Table", "Untagged", go);
        return go;
    }

    public static GameObject Civilian(float x, float y)
    {
        // Tagged Civilian rather than enemy, so the civilian never counts toward level completion.
        GameObject go = Body(Make("Civilian", "Civilian", null, x, y), 20);
        Civilian civilian = go.AddComponent<Civilian>();
        civilian.animatedEnemy = Make("AnimatedCivilian", "Untagged", go);
        civilian.ragdoll = Inactive("Ragdoll", "Untagged", go);
        GameObject head = Body(Make("Head", "Untagged", civilian.ragdoll, 0, 60), 5);
        head.AddComponent<DistanceJoint2D>();
        head.AddComponent<CivilianHead>().civilian = civilian;
        Body(Make("Leg", "Untagged", civilian.ragdoll, 0, -60), 5).AddComponent<CivilianBodyPart>().civilian = civilian;
        civilian.blast = Inactive("Blast", "Untagged", go);
        return go;
    }

    public static Bullet BulletPrefab()
    {
        GameObject go = Body(Inactive("Bullet", "Bullet"), 5);
        go.AddComponent<Renderer>();
        Bullet bullet = go.AddComponent<Bullet>();
        bullet.isTimeBased = true;
        bullet.isHitBased = true;
        return bullet;
    }

    static BubbleShotBullet BubblePrefab()
    {
        BubbleShotBullet bubble = Body(Inactive("BubbleShot", "BaloonShot"), 5).AddComponent<BubbleShotBullet>();
        // The Ballon prefab rises only after BubbleShotBullet.attachBaloon has put a target under
        // it; its collider radius of 15 is three times the shot's.
        bubble.BallonPrefab = Inactive("Ballon").AddComponent<Ballon>();
        bubble.BallonPrefab.gameObject.AddComponent<CircleCollider2D>().radius = 15;
        return bubble;
    }

    static Gernade GrenadePrefab()
    {
        GameObject go = Body(Inactive("Grenade"), 5);
        go.AddComponent<SpriteRenderer>();
        Gernade grenade = go.AddComponent<Gernade>();
        grenade.delayBeforeExplode = 0.5f;
        grenade.DefaultTimeToexplode = 3;
        // The Explosive child starts hidden under the grenade, with the impact radius and timings
        // its scripts read.
        GameObject blast = Inactive("Explosive", "Untagged", go);
        blast.AddComponent<CircleCollider2D>().radius = 1;
        grenade.explosive = blast.AddComponent<Explosive>();
        grenade.explosive.rediousOfImpact = 80;
        grenade.explosive.explodeTime = 0.5f;
        grenade.explosive.delayBeforeExplode = 0.2f;
        return grenade;
    }

    // The pause dialog, closed: the pause button opens it.
    public static GameObject PauseDialog()
    {
        // The pause button is a separate root object, outside the dialog, so Program can find it
        // by tag while the dialog is closed.
        Make("ButtonPause", "ButtonPause");
        GameObject dialog = Inactive("PauseDialog");
        PauseScript pause = dialog.AddComponent<PauseScript>();
        pause.overlay = Make("Overlay", "Untagged", dialog);
        Engine.SetField(pause, "scores", Make("txtScores", "Untagged", dialog).AddComponent<TextMesh>());
        Engine.SetField(pause, "level", Make("txtLevel", "Untagged", dialog).AddComponent<TextMesh>());
        // Airstrike sits outside the dialog; its launchStrike explodes every Enemy still alive.
        Engine.SetField(pause, "airstrike", Make("Airstrike").AddComponent<AirstrikeScript>());
        return dialog;
    }

    public static void OpenPause(GameObject dialog)
    {
        // The pause flag is set before the dialog is switched on, so scripts on the dialog see the
        // game already paused in the frames that follow.
        Constant.isGamePaused = true;
        dialog.SetActive(true);
        Engine.Run(0.1f);
    }

    public static InAppScreenHandler Store()
    {
        // Program finds InAppHandler, TopBar and CashPanel with GameObject.Find, so these object
        // names must stay as they are.
        Make("InAppHandler").AddComponent<InAppHandler>();
        GameObject music = Make("BGMusic");
        music.AddComponent<AudioSource>();
        music.AddComponent<BGAudio>();
        // TopBar sits 300 up; TopBarScript.setGameData fills its two texts from the saved coins
        // and gold.
        GameObject topBar = Make("TopBar", "Untagged", null, 0, 300);
        TopBarScript top = topBar.AddComponent<TopBarScript>();
        top.txtCash = Make("txtCash", "Untagged", topBar).AddComponent<TextMesh>();
        top.txtGold = Make("txtGold", "Untagged", topBar).AddComponent<TextMesh>();
        GameObject screen = Make("Store");
        InAppScreenHandler store = screen.AddComponent<InAppScreenHandler>();
        // The four store panels are wired by field name, and unlike the level's hidden panels,
        // CashPanel starts active.
        Engine.SetField(store, "TopBar", topBar);
        Engine.SetField(store, "MainContainer", Make("MainContainer", "Untagged", screen));
        Engine.SetField(store, "CashPanel", Make("CashPanel", "Untagged", screen));
        Engine.SetField(store, "GoldPanel", Make("GoldPanel", "Untagged", screen));
        return store;
    }
}
