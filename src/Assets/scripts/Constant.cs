/*
 * Holds game-wide static state that scripts read and write directly, with nothing here resetting
 * it, plus two lookup tables. getBulletProperties and setBulletColor cast the enum to int and
 * index their table, so each table needs one entry per enum member, in declaration order: Normal,
 * at 0, gives MaxBulletHits 3, and Red, at 0, gives Color.red. setBulletColor needs a Bullet
 * component on the object.
 */
using UnityEngine;

public static class Constant
{
    public enum Guns { KnifeGun, Pistol, Gernade, BubbleGun, ShotGun }
    public enum Scenes { Gameplay, Store, BuyCash, BuyGold, LevelSelect }
    public enum BulletType { Normal }
    public enum BulletColor { Red }
    public enum EnemyType { Cowboy }

    public static class SceneNames
    {
        public const string Level_Select = "LevelSelect";
        public const string UpgradeScene = "UpgradeScene";
    }

    public static class GameplayData
    {
        public static int Score;
    }

    public static Scenes Current_Scene;
    public static int totalScore;
    public static bool isGamePaused;
    public static bool isBulletsRefilled;
    public static int totalBullets;
    public static bool isMusicEnabled = true;
    public static bool enableBulletAnimation;
    public static int enemyKilledCountInOneBullet;
    public static int CURRENT_LEVEL = 1;
    public static int CURRENT_EPISODE = 1;
    public static bool fromStoreToGamePlay;
    public static bool isFromPause;
    public static int totalHeadShotsCount;
    public static BulletType CurrentBulletType;

    static readonly BulletDTO[] bulletTable = { new BulletDTO { MaxBulletHits = 3 } };
    static readonly Color[] colorTable = { Color.red };

    public static BulletDTO getBulletProperties(BulletType type)
    {
        return bulletTable[(int)type];
    }

    public static void setBulletColor(GameObject bullet, BulletColor color)
    {
        bullet.GetComponent<Bullet>().BulletColor = colorTable[(int)color];
    }
}
