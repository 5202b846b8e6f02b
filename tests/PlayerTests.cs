using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    static string Eye(Level level)
    {
        tk2dSprite eye = level.eye.GetComponent<tk2dSprite>();
        return eye.spriteNames[eye.spriteId];
    }

    [Fact]
    public void TouchAimsTheGunTurnsTheHeroAndSlidesTheFireButton()
    {
        Level level = Start(Constant.Guns.Pistol);
        Input.mousePosition = new Vector3(300, 300, 0);
        Input.mouseDown = true;
        Engine.Run(0.2f);
        Assert.Equal("eye_01", Eye(level));
        Assert.Equal(45f, level.gun.transform.localRotation.z, 3);
        Assert.Equal(0f, level.hero.transform.localRotation.y);
        Assert.Equal(-120f, level.fireButton.transform.localPosition.x, 3);
        Input.mousePosition = new Vector3(-300, 0, 0);
        Engine.Run(0.02f);
        Assert.Equal("eye_02", Eye(level));
        Assert.Equal(180f, level.hero.transform.localRotation.y);
        Input.mouseDown = false;
        Engine.Run(0.2f);
        Assert.Equal("eye_03", Eye(level));
        Assert.Equal(-320f, level.fireButton.transform.localPosition.x, 3);
    }

    [Fact]
    public void PressOnAButtonOrWhilePausedChangesNoAim()
    {
        Level level = Start(Constant.Guns.Pistol);
        Scene.Make("btnShop", "Button", null, 300, 300).AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
        Scene.Touch(300, 300);
        Constant.isGamePaused = true;
        Scene.Touch(300, -300);
        Assert.Equal(0f, level.gun.transform.localRotation.z);
        Assert.Equal(-320f, level.fireButton.transform.localPosition.x);
    }

    class TouchEnd : TouchHandler
    {
        public ScreenTouchType ended;
        protected override void OnTouchStart(Vector3 tapPosition, ScreenTouchType touchType) { }
        protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType) { }
        protected override void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType) { ended = touchType; }
    }

    [Fact]
    public void TouchEndReportsALongTouchAndATapPicksWhatLiesUnderIt()
    {
        Level level = Start(Constant.Guns.Pistol);
        TouchEnd handler = Scene.Make("Touch").AddComponent<TouchEnd>();
        Scene.Touch(0, 0);
        Assert.Equal(TouchHandler.ScreenTouchType.TouchLong, handler.ended);
        Camera.main.transform.position = new Vector3(0, 100, 0);
        Assert.Equal(new[] { level.fireButton }, level.gun.GetComponent<PlayerControlScript>().GetTouchedGameObjs(new Vector3(-320, -300, 0)));
    }

    [Fact]
    public void StartShowsTheGunIconAndPlacesTheLaser()
    {
        Level level = Start(Constant.Guns.BubbleGun);
        Assert.Equal(28, Find<tk2dSprite>("SelectedGun").spriteId);
        Vector3 laser = level.gun.transform.FindChild("2RedLight").localPosition;
        Assert.Equal(81.34285f, laser.x);
        Assert.Equal(2.756252f, laser.y);
    }

    [Theory]
    [InlineData(Constant.Guns.KnifeGun)]
    [InlineData(Constant.Guns.Pistol)]
    [InlineData(Constant.Guns.BubbleGun)]
    [InlineData(Constant.Guns.ShotGun)]
    public void FireButtonFiresTheCurrentGunWhereTheTouchAimed(Constant.Guns gun)
    {
        Level level = Start(gun);
        level.enemy.transform.position = new Vector3(300, 300, 0);
        Enemy left = Scene.Enemy(-250, 250).GetComponent<Enemy>();
        Scene.Touch(300, 300);
        level.gun.SendMessage("Fire");
        Assert.Equal("x4", Find<TextMesh>("txtBullets").text);
        Assert.Equal(gun == Constant.Guns.Pistol || gun == Constant.Guns.ShotGun, Find<AudioSource>("SoundManager").isPlaying);
        Engine.Run(1);
        Assert.False(level.enemy.GetComponent<Enemy>().isAlive);
        Assert.True(left.isAlive);
        Scene.Touch(-250, 250);
        level.gun.SendMessage("Fire");
        Engine.Run(1);
        Assert.False(left.isAlive);
    }

    [Fact]
    public void EmptyGunShowsTheRefillPanelAndTutorialOneMovesOnOnce()
    {
        Level level = Start(Constant.Guns.Pistol);
        TutorialHandler tutorial = Scene.Make("Tutorial", "TutorialHandler").AddComponent<TutorialHandler>();
        tutorial.level = 1;
        tutorial.steps = new[] { Scene.Make("Step1"), Scene.Inactive("Step2") };
        level.gun.SendMessage("Fire");
        Assert.True(tutorial.steps[1].activeSelf);
        Assert.False(tutorial.steps[0].activeSelf);
        tutorial.steps[1].SetActive(false);
        level.gun.GetComponent<Pistol>().counterBullet = 5;
        level.gun.SendMessage("Fire");
        Assert.False(tutorial.steps[1].activeSelf);
        Assert.True(Find<HUDScript>("HUD").refillPanel.activeSelf);
        Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
    }

    [Fact]
    public void BaloonGunFiresItsShotAndTopGunsAndAnEmptyOneFadesThePopup()
    {
        Level level = Start(Constant.Guns.BubbleGun);
        level.gun.transform.FindChild("top1").gameObject.SetActive(true);
        BaloonGun gun = level.gun.GetComponent<BaloonGun>();
        gun.FireBullet();
        GameObject shot = GameObject.FindGameObjectWithTag("BaloonShot");
        Assert.Equal(new Vector3(40, 0, 0), shot.transform.position);
        Assert.Equal(600f, shot.rigidbody2D.velocity.x);
        Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
        Assert.Equal("x4", Find<TextMesh>("txtBullets").text);
        gun.counterBullet = 5;
        gun.FireBullet();
        GameObject popup = Find<HUDScript>("HUD").outOfBulletsPopup;
        Assert.True(popup.activeSelf);
        Engine.Run(0.5f);
        Assert.InRange(popup.renderer.material.color.a, 0.4f, 0.6f);
        Engine.Run(0.6f);
        Assert.False(popup.activeSelf);
        Assert.Single(GameObject.FindGameObjectsWithTag("BaloonShot"));
    }

    [Fact]
    public void PlayerRulesScoreLevelFailAndRefillButton()
    {
        Level level = Start(Constant.Guns.Pistol);
        PlayerControlScript player = level.gun.GetComponent<PlayerControlScript>();
        player.onTankDestroyed("Tank");
        Assert.Equal("750", Find<TextMesh>("txtScore").text);
        Assert.Contains("Level failed", Log(player.onLevelFail));
        string log = Log(() =>
        {
            player.Invoke("checkLevelFail", 1);
            player.checkLevelFail();
            Engine.Run(1.1f);
        });
        Assert.Single(log.Split("no bullets")[1..]);
        player.startHunterScale();
        Engine.Run(0.32f);
        Assert.Equal(1.2f, GameObject.Find("btnRefill").transform.localScale.x, 3);
        Find<GameplayScript>("GameRoot").isLevelComplete = true;
        Assert.Equal("", Log(() => { player.onLevelFail(); player.checkLevelFail(); }));
    }
}
