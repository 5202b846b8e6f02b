/*
 * Drives a pooled projectile: resetBullet readies it when it is spawned, Update ends time-based
 * bullets after two seconds and turns the sprite to follow its velocity, and OnCollisionEnter2D
 * passes each contact to a handler chosen by the other object's tag. Hit-based bullets count wall
 * rebounds in bulletHitStuff and are recycled once the count reaches the limit from
 * BulletProperties. isBulletColliding is set on collision enter and cleared on exit, and it
 * decides whether Update records the last free position in tempPos. Glass walls recycle the bullet
 * at once, and touching the hero opens the level fail panel.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour {
    /// <summary>
    /// Lifetime in seconds, used by Update only when isTimeBased is set.
    /// </summary>
    private float bulletDisappearTime = 2.00f; //bullet will destroy after 2 seconds of no impact with anything
    public Constant.BulletType BulletType;
    /// <summary>
    /// Rebound hits counted so far; resetBullet sets it back to zero.
    /// </summary>
    private int currentDestroyCount;
    public BulletDTO BulletProperties;
    public Color BulletColor;

    [SerializeField]
    private GameObject Thurster;
    public bool isHitBased;
    public bool isTimeBased;
    private float timer;
    /// <summary>
    /// Once Update has recycled the bullet this stays false, so it cannot recycle again each frame
    /// until resetBullet turns it back on.
    /// </summary>
    private bool isTimerOn;
    public float AngleOffset;
    /// <summary>
    /// Bullet color used for changing bullet color.
    /// </summary>
    public Constant.BulletColor bColor;
    private PlayerControlScript PlayerScript;
    private Vector3 tempPos;
    /// <summary>
    /// True between collision enter and exit; while it is true, tempPos is not updated.
    /// </summary>
    private bool isBulletColliding;
    private bool isButtonUp = true;

    void Start() {
        // Takes the child at index 1 of the first object tagged Hero; if no Hero-tagged object
        // exists, the call chain throws.
        PlayerScript = GameObject.FindGameObjectWithTag("Hero").gameObject.transform.GetChild(1).gameObject.GetComponent<PlayerControlScript>();
    }

    /// <summary>
    /// Method will called when bullet is spawned 
    /// </summary>
    public void resetBullet() {
        Constant.setBulletColor(gameObject, bColor);
        // Properties come from the global Constant.CurrentBulletType, not from this bullet's own
        // BulletType field.
        BulletProperties = Constant.getBulletProperties(Constant.CurrentBulletType);
        currentDestroyCount = 0;
        timer = 0;
        isTimerOn = true;
        isBulletColliding = false;
        gameObject.renderer.material.color = BulletColor;
        // Velocity and spin are cleared here, so any force applied before this call is lost.
        gameObject.rigidbody2D.velocity = Vector2.zero;
        gameObject.rigidbody2D.angularVelocity = 0;
        gameObject.transform.eulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Determines whether the bullet is out of bound.
    /// </summary>
    /// <returns>
    /// <c>true</c> if bullet is out of the bound; otherwise, <c>false</c>.
    /// </returns>
    public bool isOutOfBound() {
        Vector3 pos = gameObject.transform.position;
        // The bound is a square of plus or minus 1000 world units; for example, position (1001, 0)
        // is out and (999, -999) is in.
        if (pos.x < -1000 || pos.x> 1000 || pos.y > 1000 || pos.y < -1000) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks once per frame, at the end of the frame, and recycles the bullet once it leaves the
    /// bound; the loop never ends by itself.
    /// </summary>
    IEnumerator Timer() {
        while (true) {
            if (isOutOfBound()) {
                this.Recycle();
            }
            yield return new WaitForEndOfFrame();
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {
        // The flag is set before dispatch so Update stops tracking tempPos during the contact.
        isBulletColliding = true;
        bulletCollisionFunctionality(collision);
    }

    void OnCollisionExit2D(Collision2D collision) {
        isBulletColliding = false;
    }


    /// <summary>
    /// Used to switch on the indivisual object's script on collision. 
    /// </summary>
    /// <param name="collisionObject">collision that got collided with the bullet.</param>
    public void bulletCollisionFunctionality(Collision2D collisionObject) {
        // The tag picks the handler; any tag not listed falls to default and does nothing.
        switch (collisionObject.gameObject.tag) {
            case "GlassWall":
                glassWall(collisionObject);
                break;
            case "ConcreteWall":
            case "ReflectingWall":
                playHitSound(collisionObject);
                reflectingWall();
                break;
            case "WoodenMovePieces":
                playHitSound(collisionObject);
                woodenMovePieces();
                break;
            case "Button":
                buttonHit(collisionObject);
                break;
            case "ButtonWallDoor":
                doorHit();
                break;
            case "Barrel":
                barrelHit(collisionObject);
                break;
            case "Hero":
                // A bullet touching the Hero-tagged object fails the level.
                GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
                break;
            default:
                break;
        }
    }

    public void bulletHitStuff() {
        // Only hit-based bullets count rebounds here.
        if (isHitBased) {
            currentDestroyCount++;
            // With MaxBulletHits 3, the first two rebounds keep the bullet and the third recycles
            // it; a limit of 0 or 1 recycles it on the first rebound.
            if (currentDestroyCount >= BulletProperties.MaxBulletHits) {
                this.Recycle();
            }
        }
    }

    // Update is called once per frame
    void Update() {
        if (isTimeBased && isTimerOn) {
            timer += Time.deltaTime;
            if (timer >= bulletDisappearTime) {
                this.Recycle();
                // The timer is reset after Recycle, and isTimerOn is cleared so a recycled bullet
                // does not trigger again.
                timer = 0;
                isTimerOn = false;
            }
        }
        bulletRotation();
        if (!isBulletColliding) {
            // Holds the last position before the current contact began.
            tempPos = transform.position;
        }
    }

    void bulletRotation() {
        Vector3 pos = gameObject.rigidbody2D.velocity;
        // Atan2 of the velocity gives the heading: velocity (0, 5) gives 90 degrees and (-3, 0)
        // gives 180, so the sprite faces its direction of travel; zero velocity gives 0.
        float bulletAngle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg;
        transform.localRotation = Quaternion.Euler(0, 0, bulletAngle);
    }

    void doorHit() {

    }

    void reflectingWall() {
        bulletHitStuff();
    }

    void concreteWall() {
        this.Recycle();
    }

    void glassWall(Collision2D collision) {

        // An object without MirrorScript must carry WoodenBoxScript for this branch to work.
        if (collision.gameObject.GetComponent<MirrorScript>()) {
            collision.gameObject.GetComponent<MirrorScript>().playAnimation();
        } else {
            collision.gameObject.GetComponent<WoodenBoxScript>().playAnimation();
        }
        // Glass walls end the bullet whatever its hit count.
        this.Recycle();
    }

    void woodenMovePieces() {

    }

    void buttonHit(Collision2D collision) {
    }

    void barrelHit(Collision2D collision) {
    }

    public void onBarrelAnimComplete(tk2dSpriteAnimator pAnimator, tk2dSpriteAnimationClip mAnimClip) {

    }

    public void playHitSound(Collision2D collisionObject) {
        // The sound plays only when the struck object has an AudioSource.
        if (collisionObject.gameObject.audio != null) {
            collisionObject.gameObject.audio.Play();
        }
    }

    public void ignoreCollision() {
        // Only bullets present at call time are covered; bullets spawned later still collide.
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");

        foreach (GameObject obj in bullets) {
            Physics2D.IgnoreCollision(gameObject.collider2D, obj.collider2D);
        }
    }
}
