// Cowboy Frenzy's start. Unity loads these scripts; here this program plays Unity's part and no more:
// it builds the scenes' objects (Scene.cs), runs frames, feeds touches and button messages, and
// prints what the game's scripts did.
using System;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Prefixes each result with "&gt; " so it stands apart from Debug.Log lines, which this host
    /// also writes to the console.
    /// </summary>
    static void Show(string outcome)
    {
        Console.WriteLine("> " + outcome);
    }

    static void Main()
    {
        Console.WriteLine("== Launch");
        // The level name printed next is whatever Application.LoadLevel or LoadLevelAdditive last
        // stored during this first tenth of a second of frames.
        Scene.Make("PlayHaven").AddComponent<PlayHavenCustomHandler>();
        Engine.Run(0.1f);
        Show("level loaded: " + Application.loadedLevelName);

        Console.WriteLine("== Level 1 (pistol)");
        Engine.Reset();
        Level level = Scene.BuildLevel(Constant.Guns.Pistol);
        // The enemy is moved before the first frame, and the touch below lands on the same point,
        // so aiming at the touch aims at the enemy.
        level.enemy.transform.position = new Vector3(300, 300, 0);
        Engine.Run(0.1f);
        tk2dSprite eye = level.eye.GetComponent<tk2dSprite>();
        Input.mousePosition = new Vector3(300, 300, 0);
        // Input.GetMouseButton(0) reads mouseDown, so the press counts as held through every frame
        // of the next run until it is cleared below.
        Input.mouseDown = true;
        Engine.Run(0.2f);
        Show("touch at the enemy at (300, 300): gun angle " + level.gun.transform.localRotation.z + ", hero turned " + level.hero.transform.localRotation.y
            + ", eye " + eye.spriteNames[eye.spriteId] + ", fire button at x=" + level.fireButton.transform.localPosition.x);
        Input.mouseDown = false;
        Engine.Run(0.2f);
        Show("released: eye " + eye.spriteNames[eye.spriteId] + ", fire button back at x=" + level.fireButton.transform.localPosition.x);
        // Fire is sent straight to the gun object rather than through a touch on btnFire, so every
        // script on the gun that has a Fire method receives it.
        level.gun.SendMessage("Fire");
        // txtBullets holds "x" and the bullets left, as written by HUDScript.updateHudText; a
        // first pistol shot out of five gives x4.
        Show("fire button pressed: HUD bullets " + GameObject.Find("txtBullets").GetComponent<TextMesh>().text
            + ", shot sound " + GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Engine.Run(1);
        Show("enemy alive: " + level.enemy.GetComponent<Enemy>().isAlive + ", ragdoll shown: " + level.enemy.GetComponent<Enemy>().ragDol.activeSelf);
        // GameplayScript opens level CURRENT_LEVEL + 1 of CURRENT_EPISODE; with both at their
        // starting value of 1, that is the pair (1, 2) read here.
        Show("level complete: " + GameObject.Find("GameRoot").GetComponent<GameplayScript>().isLevelComplete
            + ", level 2 open: " + PreferenceManager.GetIsLevelComplete(1, 2));

        // Constant.Guns.Gernade is not tried. For the other guns, HUDScript.updateBulletStatus
        // pairs KnifeGun with KnifeGun, BubbleGun with BaloonGun and ShotGun with GrenadeGun.
        foreach (Constant.Guns gun in new[] { Constant.Guns.KnifeGun, Constant.Guns.BubbleGun, Constant.Guns.ShotGun })
        {
            Engine.Reset();
            level = Scene.BuildLevel(gun);
            Engine.Run(0.1f);
            level.gun.SendMessage("Fire");
            Engine.Run(1);
            Show(gun + " fired: HUD bullets " + GameObject.Find("txtBullets").GetComponent<TextMesh>().text
                + ", enemy alive: " + level.enemy.GetComponent<Enemy>().isAlive);
        }

        Engine.Reset();
        level = Scene.BuildLevel(Constant.Guns.Pistol);
        // The civilian takes the spot the enemy held in the loop above, (300, 0), and the enemy
        // moves 200 up.
        level.enemy.transform.position = new Vector3(300, 200, 0);
        level.civilian.transform.position = new Vector3(300, 0, 0);
        Engine.Run(0.1f);
        level.gun.SendMessage("Fire");
        Engine.Run(1);
        // HUDScript.showLevelFailPanel both shows this panel and sets Constant.isGamePaused.
        Show("shot at a civilian: civilian alive " + level.civilian.GetComponent<Civilian>().isAlive
            + ", level-fail panel shown " + level.hud.GetComponent<HUDScript>().levelFailPanel.activeSelf);

        Console.WriteLine("== Store");
        Engine.Reset();
        InAppScreenHandler store = Scene.Store();
        Engine.Run(0.1f);
        TopBarScript topBar = GameObject.Find("TopBar").GetComponent<TopBarScript>();
        Show("store open: cash " + topBar.txtCash.text + ", gold " + topBar.txtGold.text);
        store.gameObject.SendMessage("showCashPanel");
        Engine.Run(1.1f);
        Show("cash panel shown: " + GameObject.Find("CashPanel").activeSelf + ", scene " + Constant.Current_Scene);
        // GoogleIAB.purchaseProduct answers inside the call through purchaseFailedEvent, so one
        // short run of frames comes before the coins are read.
        GameObject.Find("InAppHandler").GetComponent<InAppHandler>().purchasItem(Constants.InAppID_Cash1);
        Engine.Run(0.1f);
        Show("cash pack tried, billing answered unpaid: cash " + PreferenceManager.GetGameCoins() + ", top bar " + topBar.txtCash.text);

        Console.WriteLine("== Pause dialog");
        Engine.Reset();
        // Static fields belong to no object, so the pause set by the level-fail panel above would
        // otherwise carry into this test.
        Constant.isGamePaused = false;
        level = Scene.BuildLevel(Constant.Guns.Pistol);
        GameObject pause = Scene.PauseDialog();
        Engine.Run(0.1f);
        Scene.OpenPause(pause);
        Show("paused: pause button shown " + (GameObject.FindGameObjectWithTag("ButtonPause") != null) + ", level " + GameObject.Find("txtLevel").GetComponent<TextMesh>().text);
        // SendMessage reaches every script on the dialog object that has a refillBullets method.
        pause.SendMessage("refillBullets");
        Engine.Run(0.1f);
        Show("bullets refilled: HUD " + GameObject.Find("txtBullets").GetComponent<TextMesh>().text + ", dialog open " + pause.activeSelf
            + ", game paused " + Constant.isGamePaused);
    }
}
