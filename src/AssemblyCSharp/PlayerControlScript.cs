/*
 * Drives the player's aiming gun from touch input. The inherited TouchHandler tracks the pointer
 * each frame and calls the OnTouch overrides, which swap the hero eye sprite, ignore touches on
 * objects tagged Button, slide the fire button aside while a touch is held, and turn the gun and
 * its parent toward the pointer. Start must run first, since it caches the fire button start
 * position, the camera used for hit tests, and the GameplayScript and HUDScript references that
 * later methods use. gunType selects the gun sprite, the laser offset row in posArry and the gun
 * component that Fire uses. startHunterScale begins a pulse of the bullet refill button by
 * alternating up and down scale tweens.
 */
using UnityEngine;
using System.Collections;

public class PlayerControlScript : TouchHandler
{
    const float LVLFAIL_DELAY = 3f;
    const float HUNTER_START_DELAY = 1f;

    //Attributes
    GameplayScript GPScript = null;
    /// <summary>
    /// Running score for this component. onTankDestroyed adds to it and copies it out to Constant,
    /// so it starts at zero for each new instance, not from any stored score.
    /// </summary>
    int totalScore = 0;

    [SerializeField]
    GameObject bulletsRefillButton = null;

    /// <summary>
    /// Holds the object hit by the most recent touch raycast and is overwritten on every touch
    /// callback.
    /// </summary>
    GameObject touchedGameObjects=null;

    HUDScript mHud;
    /// <summary>
    /// Set by startHunterScale so the refill button pulse is started only once; no method in this
    /// class clears it.
    /// </summary>
    public bool isbtnScaling=false;
    public Constant.Guns gunType=Constant.Guns.KnifeGun;
    public GameObject fireButton;
    /// <summary>
    /// Captured in Start. Touch start tweens the fire button to 200 units right of this x, and
    /// touch end tweens it back here.
    /// </summary>
    Vector3 fireButtonStartPos;
    public tk2dSpriteAnimator blink;

    /// <summary>
    /// Local x and y of the 2RedLight child for each gun, with the row chosen by the gun's enum
    /// value cast to int; that value must lie in 0..4 to index a row.
    /// </summary>
    public float[,] posArry = new float[,]{{62.43809f, 10.31807f},{62.43809f,10.31807f},{56.38856f, 11.83043f}, { 81.34285f, 2.756252f }, { 117.6f, 10.1f}};
    GameObject tempHunter;

    // Use this for initialization
    void Start ()
    {
        setGunSprite();
        if (fireButton == null)
        {
            fireButton = GameObject.FindGameObjectWithTag("FireButton");
        }
        // Requires a fire button, either assigned in the inspector or tagged FireButton in the
        // scene.
        fireButtonStartPos = fireButton.transform.localPosition;


        Constant.Current_Scene = Constant.Scenes.Gameplay;
        // Fills TouchHandler's protected camera field, which GetTouchedGameObj needs for its
        // raycast; until this runs, touch hit tests return null.
        cam = GameObject.FindGameObjectWithTag("MainCamera").gameObject.GetComponent<Camera>();
        Input.multiTouchEnabled = false;
        GPScript = GameObject.FindGameObjectWithTag("GameRoot").gameObject.GetComponent<GameplayScript>();
        mHud = GameObject.FindGameObjectWithTag("HUD").gameObject.GetComponent<HUDScript>();
        mHud.updateHudText();
    }
    void setGunSprite()
    {
        // Each gun type sets a sprite on the object tagged FireGun by numeric id. A type with no
        // case keeps its current sprite, but the laser position below is still updated.
        switch (gunType)
        {
            case Constant.Guns.KnifeGun:
                GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().SetSprite(32);
                break;
            case Constant.Guns.Pistol:
                GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().SetSprite(29);
                break;
            case Constant.Guns.Gernade:
                GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().SetSprite(33);
                break;
            case Constant.Guns.BubbleGun:
                GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().SetSprite(28);
                break;
            case Constant.Guns.ShotGun:
                GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().SetSprite(31);
                break;
        }
        setLaserePosition();
    }
    public void onTankDestroyed(string objectName)
    {
        // Each destroyed tank is worth 750 points, so the third call brings totalScore to 2250.
        totalScore += 750;
        // The same total goes to Constant.totalScore and to the current GameplayData score, and
        // then the HUD rereads it.
        Constant.totalScore = Constant.GameplayData.Score = totalScore;
        mHud.updateHudText();
    }
	
	// Update is called once per frame
	void Update ()
    {
    }
    protected override void OnTouchStart(Vector3 tapPosition, ScreenTouchType touchType)
    {
        // The eye sprite changes before the pause check, so it updates even while paused;
        // OnTouchMoved checks the pause first.
        GameObject.Find("HeroEye").GetComponent<tk2dSprite>().SetSprite("eye_01");
        if (Constant.isGamePaused)
        {
            return;
        }
        touchedGameObjects = GetTouchedGameObj(tapPosition);
        if (touchedGameObjects != null)
        {
            // A touch that lands on a UI button, including the fire button itself, leaves the gun
            // and the fire button untouched.
            if ( (UtilMethods.checkTag(touchedGameObjects, "Button") ) || 
                (UtilMethods.checkTag(touchedGameObjects, "FireButton"))  )
            {
                return;
            }
        }
        // Slides the fire button 200 local units right of its start over 0.1 s while aiming, then
        // re-aims the gun.
        iTween.MoveTo(fireButton, iTween.Hash("x", fireButtonStartPos.x+200, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.1f));
        setTopRotation();
    }
    protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration,
        ScreenTouchType touchType)
    {
        if (Constant.isGamePaused)
        {
            return;
        }
        GameObject.Find("HeroEye").GetComponent<tk2dSprite>().SetSprite("eye_02");
        touchedGameObjects = GetTouchedGameObj(tapPosition);
        if (touchedGameObjects != null)
        {
            // Unlike touch start, only the Button tag blocks here, so dragging across the fire
            // button still re-aims.
            if ((UtilMethods.checkTag(touchedGameObjects, "Button")))
            {
                return;
            }
        }
        setTopRotation();
    }
    protected override void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType)
    {
        GameObject.Find("HeroEye").GetComponent<tk2dSprite>().SetSprite("eye_03");
        if (Constant.isGamePaused)
        {
            return;
        }
        touchedGameObjects = GetTouchedGameObj(tapPosition);
        if (touchedGameObjects != null)
        {
            if ((UtilMethods.checkTag(touchedGameObjects, "Button")))
            {
                return;
            }
        }
        // Returns the fire button to its cached start x. A release over a Button object skips this
        // and leaves the button offset.
        iTween.MoveTo(fireButton, iTween.Hash("x", fireButtonStartPos.x, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.1f));
       
    }
   

    void setTopRotation()
    {
        // Reads the live pointer from Input.mousePosition, not the callback's tap position. The
        // hero faces right when the pointer is right of the parent's x; otherwise the parent is
        // mirrored.
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > transform.parent.position.x)
        {
            // Facing right, the laser sits at depth 5 and the eye at -2; the mirrored branch uses
            // -2 and 1. A 180-degree Y turn of the parent reverses the local z axis, so each
            // facing needs its own depths.
            transform.FindChild("2RedLight").localPosition = new Vector3(posArry[(int)gunType, 0], posArry[(int)gunType, 1],5);
            transform.parent.localRotation = Quaternion.Euler(0, 0, 0);
            GameObject go = transform.parent.FindChild("Body").FindChild("HeroEye").gameObject;

            go.transform.localPosition = new Vector3(go.transform.localPosition.x,go.transform.localPosition.y,-2.0f);
            // The getAngle result is treated as radians and converted to degrees, and the gun's
            // local Z rotation then points it at the pointer.
            float angle = UtilMethods.getAngle(Camera.main.ScreenToWorldPoint(Input.mousePosition), transform.position);
            float angleInDegrees = Mathf.Rad2Deg * angle;
            transform.localRotation = Quaternion.Euler(0, 0, angleInDegrees);
            setSubGunRotation();

        }
        else
        {
           
            transform.FindChild("2RedLight").localPosition = new Vector3(posArry[(int)gunType, 0], posArry[(int)gunType, 1],-2);
            transform.parent.localRotation = Quaternion.Euler(0, 180, 0);
            GameObject go = transform.parent.FindChild("Body").FindChild("HeroEye").gameObject;

            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 1.0f);
            // The arguments are swapped and the angle is negated here, because under the parent's
            // 180-degree Y turn a positive local Z rotation turns the other way on screen.
            float angle = UtilMethods.getAngle(transform.position,Camera.main.ScreenToWorldPoint(Input.mousePosition));
            float angleInDegrees = Mathf.Rad2Deg * angle * (-1);
            transform.localRotation = Quaternion.Euler(0, 0, angleInDegrees);

            setSubGunRotation();
        }
        
    }
    public void setLaserePosition()
    {
        // Moves only x and y for the current gun and keeps the laser's z, which setTopRotation
        // sets for each facing.
        transform.FindChild("2RedLight").localPosition = new Vector3(posArry[(int)gunType, 0], posArry[(int)gunType, 1], transform.FindChild("2RedLight").localPosition.z);
    }
    void Fire()
    {
        // Each case fires only while the gun's counter is below its maximum; otherwise the HUD
        // refill panel is shown.
        switch (gunType)
        {
            case Constant.Guns.KnifeGun:
                if (GetComponent<KnifeGun>().maxShots > GetComponent<KnifeGun>().shotCounter)
                    GetComponent<KnifeGun>().FireBullet();
                else
                    GameObject.Find("HUD").GetComponent<HUDScript>().ShowPanelforBulletRefill();
                break;
            case Constant.Guns.Pistol:
                if (GetComponent<Pistol>().maxBullets > GetComponent<Pistol>().counterBullet)
                {
                    GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
                    GetComponent<Pistol>().FireBullet();
                }
                else
                    GameObject.Find("HUD").GetComponent<HUDScript>().ShowPanelforBulletRefill();
                break;
            case Constant.Guns.BubbleGun:
                if (GetComponent<BaloonGun>().maxBullets > GetComponent<BaloonGun>().counterBullet)
                    GetComponent<BaloonGun>().FireBullet();
                else
                    GameObject.Find("HUD").GetComponent<HUDScript>().ShowPanelforBulletRefill();
                break;
            // The ShotGun type fires through the GrenadeGun component. Gernade has no case, so for
            // it Fire does only the tutorial check.
            case Constant.Guns.ShotGun:
                if (GetComponent<GrenadeGun>().maxBullets > GetComponent<GrenadeGun>().counterBullet)
                {
                    GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
                    GetComponent<GrenadeGun>().FireBullet();
                }
                else
                    GameObject.Find("HUD").GetComponent<HUDScript>().ShowPanelforBulletRefill();
                break;
        }
      
        // Runs after every fire attempt, even one that only opened the refill panel. On level 1
        // with that tutorial unplayed, it advances the tutorial to step 2 and marks it played, so
        // this happens once.
        if(GameObject.FindGameObjectWithTag("TutorialHandler") != null)
        {
            if(!PreferenceManager.getHasTutorialPlayed(1) && GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level==1)
            {
                GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(2);
                PreferenceManager.setTutorialPlayed(1);
            }
        }
        
    }
   
   

    public void checkLevelFail()
    {
        if (GPScript.isLevelComplete)
        {
            return;
        }
        GameObject[] bullets;

        bullets = GameObject.FindGameObjectsWithTag("Bullet");
        // With no objects tagged Bullet left, pending invokes of this method on this component are
        // cancelled, but only while GPScript still counts enemies.
        if (bullets.Length == 0)
        {
            print("no bullets");
            if (GPScript.getTotalEnemies() != 0) // if some enemies are alive
            {
                CancelInvoke("checkLevelFail");
            }
        }
    }

    public  void ignoreCollision(GameObject[] bullets)
    {
        // Visits every ordered pair of different colliders, so each pair is ignored twice; for 3
        // bullets that is 6 IgnoreCollision calls.
        foreach (GameObject bullet in bullets)
        {
            foreach (GameObject bullet2 in bullets)
            {
                if (bullet.collider2D != bullet2.collider2D)
                {
                    Physics2D.IgnoreCollision(bullet2.collider2D, bullet.collider2D);
                }
            }
        }
    }
    public void onLevelFail()
    {
        // Only logs the failure, and a completed level suppresses even that.
        if (!GPScript.isLevelComplete)
        {
            Debug.Log("Level failed !!");
        }
    }

    void OnDestroy()
    {
    }

    public void fireSubGun(GameObject gun)
    {
        // Inactive sub guns are skipped, and an active one must carry a SubFireScript.
        if (gun.activeSelf)
        {
            gun.GetComponent<SubFireScript>().Fire();
        }

    }
    public void setSubGunRotation()
    {
    }

    public void setBulletsAndScore(int pBullets, int pScore)
    {
    }

    public void startHunterScale()
    {
        if (!isbtnScaling)
        {
            isbtnScaling = true;
            startScaleUp();
        }
    }
    public void startScaleUp()
    {
        {
            Hashtable scaleArgs = new Hashtable();
            Vector3 targetScale = new Vector3(1.2f, 1.2f, 1f);
            // Once bullets are refilled, the up tween targets normal size, so the pulse continues
            // with no visible growth.
            if(Constant.isBulletsRefilled)
                targetScale=new Vector3(1f, 1f, 1f);
            scaleArgs.Add("scale", targetScale);
            scaleArgs.Add("time", 0.3f);
            // iTween sends the completion message by name to bulletsRefillButton. The up tween
            // takes 0.3 s and the down tween 0.2 s.
            scaleArgs.Add("oncompletetarget", bulletsRefillButton);
            scaleArgs.Add("oncomplete", "onScaleUpComplete");
            scaleArgs.Add("islocal", true);
            iTween.ScaleTo(bulletsRefillButton, scaleArgs);
        }

    }

    public void startScaleDown()
    {
        if (bulletsRefillButton != null)
        {
            Hashtable scaleArgs = new Hashtable();
            Vector3 targetScale = new Vector3(1f, 1f, 1f);
            scaleArgs.Add("scale", targetScale);
            scaleArgs.Add("time", 0.2f);
            scaleArgs.Add("oncompletetarget", bulletsRefillButton);
            scaleArgs.Add("oncomplete", "onScaleDownComplete");
            scaleArgs.Add("islocal", true);
            iTween.ScaleTo(bulletsRefillButton, scaleArgs);
        }
    }

    /// <summary>
    /// Each finished tween starts the opposite one, and this class has no stop condition for the
    /// loop.
    /// </summary>
    void onScaleUpComplete()
    {
        startScaleDown();
    }
    void onScaleDownComplete()
    {
        startScaleUp();
    }




}
