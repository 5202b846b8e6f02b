/*
 * Wraps Unity PlayerPrefs in static getters and setters for saved progress, currencies, purchases,
 * tutorial flags and counters. Keys come from the SharedPreference strings, often with numbers or
 * enum names appended, so each episode, level or weapon gets its own key. Several getters treat an
 * impossible default as a missing marker and seed a starting value on the first read. Most add
 * methods read the current value, add to it, and clamp the result at zero before writing.
 */
using System;
using UnityEngine;

public class PreferenceManager
{

    public static class SharedPreference
    {
        /// <summary>
        /// COINS and GAME_COINS hold the same text, so the coin and game-coin methods read and
        /// write one stored value.
        /// </summary>
        public static string GUNS = "GUNS";
        public static string EPISODE_COMPLETED = "EP_COMPLETED";
        public static string EPISODE = "EP";
        public static string LEVEL = "LVL";
        public static string CASH = "CASH";
        public static string COINS = "COINS";
        public static string WEAPON = "W";
        public static string UPGRADE = "U";
        public static string ADS_REMOVED = "ADS_REMOVED";
        public static string LEVEL_STARS = "LVL_STARS";
		public static string HUNTER_WEAPON="WEAPON_HUNTER";
        public static string HasLikedFB = "HasLikedFB";
        public static string RateUs = "RateUs";
        public static string GAME_COINS = "COINS";
        public static string GAME_GOLD = "GAME_GOLD";
        public static string PURCHASED_COINS = "PURCHASED_COINS";
        public static string GAME_FUEL = "Fuel";
        public static string GAME_GRENADE = "Grenade";
        public static string CURRENT_LEVEL = "Level";
        public static string GAME_CLOSE_TIME = "GAME_CLOSE_TIME";
        public static string FULE_VALUE = "FULE_VALUE";
    }
    private const int INITIAL_CASH = 50;
    /// <summary>
    /// Default for the hunter weapon count when nothing is stored, so reads on fresh prefs return
    /// -1.
    /// </summary>
    private const int INITIAL_MISISLE_COUNT = -1;
    /// <summary>
    /// Static fallback defaults. TOTAL_PLAYED_LEVELS is also the in-memory counter that
    /// setPlayedLevel writes.
    /// </summary>
    private static int TOTAL_KILLED_ENEMIES = 0;
    private static int TOTAL_PLAYED_LEVELS = 0;

    public static void SaveEpisodeUnlocked(int EpisodeNumber)
    {
        // The episode number is appended to the key, so episode 3 is stored under EP3 with value
        // 1.
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.EPISODE + EpisodeNumber, 1);
    }
    public static bool getEpisodeUnlockedStatus(int EpisodeNumber)
    {
        // Episode 1 reads as unlocked without any stored key.
        if (EpisodeNumber == 1)
            return true;
        return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.EPISODE + EpisodeNumber, 0) == 1;
    }

    public static void saveHunterWeaponCount(int count)
    {
        // Adds to the stored count instead of replacing it. On fresh prefs the base is -1, so
        // adding 3 stores 2.
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.HUNTER_WEAPON,getHunterWeaponCount() + count);
    }
	public static int getHunterWeaponCount()
    {
		return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.HUNTER_WEAPON, INITIAL_MISISLE_COUNT);
    }

   	public static void consumeHunterWeapon()
    {
		// Subtracts one from whatever getHunterWeaponCount returns, including its default.
		PlayerPrefs.SetInt(PreferenceManager.SharedPreference.HUNTER_WEAPON, getHunterWeaponCount() - 1);
    }

    public static void SetIsWeaponBought(int weaponId)
    {
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.WEAPON + weaponId, 1);
    }
    public static bool GetIsWeaponBought(int weaponId)
    {
        // Weapon 0 counts as bought whatever is stored.
        if (weaponId == 0)
            return true;
        return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.WEAPON + weaponId, 0) == 1;

    }

    public static void setGameCloseTime()
    {
        // Stored in DateTime.Now's default string form, which getGameCloseTime parses back with
        // DateTime.Parse.
        PlayerPrefs.SetString(PreferenceManager.SharedPreference.GAME_CLOSE_TIME, DateTime.Now.ToString());
    }

    public static DateTime getGameCloseTime()
    {
        string time = PlayerPrefs.GetString(PreferenceManager.SharedPreference.GAME_CLOSE_TIME, string.Empty);
        // Returns DateTime.MinValue when no close time is stored.
        if (time == string.Empty)
            return DateTime.MinValue;
        return DateTime.Parse(time);
    }

    public static void setFuelValue(float value)
    {
        PlayerPrefs.SetFloat(PreferenceManager.SharedPreference.FULE_VALUE, value);
    }

    public static float getFuelValue()
    {
        // Returns -1 when no fuel value has been saved.
        return PlayerPrefs.GetFloat(PreferenceManager.SharedPreference.FULE_VALUE, -1f);
    }


    public static void SetIsLevelComplete(int episodeNumber, int levelNumber, bool status)
    {
        // The key joins LEVEL with the episode and level numbers as text, so episode 2, level 5
        // uses LVL25.
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.LEVEL + episodeNumber + levelNumber, status ? 1 : 0);
    }
    public static bool GetIsLevelComplete(int episodeNumber, int levelNumber)
    {
        // This holds in every episode, even with no key stored.
        if (levelNumber == 1)  // always open first level
            return true;
        return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.LEVEL + episodeNumber + levelNumber, 0) == 1;

    }

    public static void setLevelStars(int episodeNumber, int levelNumber, int stars)
    {
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.LEVEL_STARS + episodeNumber + levelNumber, stars);
    }

    public static int getLevelStars(int episodeNumber, int levelNumber)
    {
        // Unplayed levels report 0 stars.
        return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.LEVEL_STARS + episodeNumber + levelNumber, 0);
    }


    public static void SaveIsAdsRemoved()
    {
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.ADS_REMOVED, 1);
    }
    public static bool getIsAdsRemoved()
    {
        return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.ADS_REMOVED, 0) == 1;
    }
    public static int GetCash()
    {
        // -10000 marks a missing key. On the first read the starting 50 is written, and the
        // recursive call then returns it.
        int cash = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.CASH, -10000);
        if (cash == -10000)
        {
            // get initial cash
            setStartCash();
            return GetCash();
        }
        return cash;
    }
    static void setStartCash()
    {
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.CASH, INITIAL_CASH);
    }
    public static void addCash(int cash)
    {
        // A sum below zero stores 0, so 50 cash plus -80 stores 0. The else branch rereads the
        // cash before adding.
        if (GetCash() + cash < 0)
        {
            PlayerPrefs.SetInt(PreferenceManager.SharedPreference.CASH, 0);
        }
        else
        {
            Debug.Log("going to ad cash in Pref Manager");
            PlayerPrefs.SetInt(PreferenceManager.SharedPreference.CASH, GetCash() + cash);
        }
    }

    public static int GetCoins()
    {
        // Follows the same missing-key pattern as cash, but setStartCoins seeds 1500 under
        // GAME_COINS, which is the same key text, so the recursive read finds it.
        int coins = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.COINS, -10000);
        if (coins == -10000)
        {
            setStartCoins();
            return GetCoins();
        }
        return coins;
    }
    static void setStartCoins()
    {
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.GAME_COINS, 1500);
    }
    public static void addCoins(int Coins)
    {
        // Clamped at zero like addCash.
        if (GetCoins() + Coins < 0)
        {
            PlayerPrefs.SetInt(PreferenceManager.SharedPreference.COINS, 0);
           }
        else
            PlayerPrefs.SetInt(PreferenceManager.SharedPreference.COINS, GetCoins() + Coins);
    }

    public static void addGameCoins(int coins_gained)
    {
        if (GetGameCoins() + coins_gained < 0)
        {
            PlayerPrefs.SetInt(PreferenceManager.SharedPreference.GAME_COINS, 0);
        }
        else
            PlayerPrefs.SetInt(PreferenceManager.SharedPreference.GAME_COINS, GetGameCoins() + coins_gained);
    }

    public static int GetGameCoins()
    {
        // Uses -1 as the missing marker, and it seeds the same shared key with 1500 as GetCoins
        // does.
        int coins = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.GAME_COINS, -1);
        if (coins == -1)
        {
            setStartCoins();
            return GetGameCoins();
        }
        return coins;
    }

    public static void addGameGold(int gold)
    {
        if (GetGameGold() + gold < 0)
        {
            PlayerPrefs.SetInt(PreferenceManager.SharedPreference.GAME_GOLD, 0);
        }
        else
            PlayerPrefs.SetInt(PreferenceManager.SharedPreference.GAME_GOLD, GetGameGold() + gold);
    }

    public static int GetGameGold()
    {
        // Missing gold is seeded with 1000 on the first read.
        int gold = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.GAME_GOLD, -1);
        if (gold == -1)
        {
            setStartGold();
            return GetGameGold();
        }
        return gold;
    }
    private static void setStartGold()
    {
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.GAME_GOLD, 1000);
    }
    public static void setPurchasedGunItem(Constant.Guns gun)
    {
        // Stores the gun's enum name under GUNS plus that name. getPurchasedGunItem returns an
        // empty string for a gun never set.
        PlayerPrefs.SetString(PreferenceManager.SharedPreference.GUNS + gun.ToString(), gun.ToString());
    }
    public static string getPurchasedGunItem(Constant.Guns gun)
    {
        return PlayerPrefs.GetString(PreferenceManager.SharedPreference.GUNS + gun.ToString());
    }
    public static void setPurchasedCoins(int coins)
    {
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.PURCHASED_COINS, coins);
    }
    public static int GetPurchasedCoins()
    {
        return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.PURCHASED_COINS, 0);
    }

    public static void initialFuelCount()
    {
        int fuelCount = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.GAME_FUEL, -1);
        if (fuelCount == -1)
        {
            
        }
    }
    public static void addFuelCount(int fuelCount)
    {
        // Adds to the stored count. With nothing stored the base is -1, so adding 5 stores 4.
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.GAME_FUEL, GetFuelCount() + fuelCount);
    }
    public static int GetFuelCount()
    {
        return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.GAME_FUEL, -1);
    }
   

    public static void addGrenadeCount(int GrenadeCount)
    {
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.GAME_GRENADE, GetGrenadeCount() + GrenadeCount);
    }


    public static int GetGrenadeCount()
    {
        int grenadeCount = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.GAME_GRENADE, -1);
        // A missing grenade count reads as 0, unlike fuel, which reports -1.
        if (grenadeCount == -1)
        {
            return 0;
        }
        return grenadeCount;
    }

    public static void SetHasLikedFB()
    {
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.HasLikedFB, 1);
    }
    public static bool GetHasLikedFB()
    {
        return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.HasLikedFB, 0) == 1;
    }
    public static void hasRatedUs()
    {
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.RateUs, 1);
    }
    public static bool getRatedUs()
    {
        return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.RateUs, 0) == 1;
    }
    /* **********  Tutorial *************** */
    public static void setTutorialPlayed()
    {
        // The general tutorial flag uses the bare key, which is separate from per-level keys such
        // as Tutorial1.
        PlayerPrefs.SetInt("Tutorial", 1);
    }
    public static bool getHasTutorialPlayed()
    {
        return tutorialIntFun() == 1;
    }
    public static int tutorialIntFun()
    {
        return PlayerPrefs.GetInt("Tutorial", 0);
    }
    public static void setTutorialPlayed(int level)
    {
        PlayerPrefs.SetInt("Tutorial" + level, 1);
    }
    public static bool getHasTutorialPlayed(int level)
    {
        return PlayerPrefs.GetInt("Tutorial" + level, 0) == 1;
    }

    public static int totalKilledEnemies()
    {
        // Reads the stored kill total and falls back to the static default of 0.
        return PlayerPrefs.GetInt("TOTAL_KILLED_ENEMIES", TOTAL_KILLED_ENEMIES);
    }
    public static void setToTalKilledEnemies(int killedCount)
    {
        PlayerPrefs.SetInt("TOTAL_KILLED_ENEMIES", killedCount);
    }
    public static int getPlayedLevels()
    {
        return PlayerPrefs.GetInt("TOTAL_PLAYED_LEVELS", TOTAL_PLAYED_LEVELS);
    }
    public static void setPlayedLevel()
    {
        // Counts from the static field, which starts at 0 each run and is not loaded from prefs,
        // so the value written is the number of calls in this run.
        TOTAL_PLAYED_LEVELS++;
        PlayerPrefs.SetInt("TOTAL_PLAYED_LEVELS", TOTAL_PLAYED_LEVELS);
    }
    public static int getCurrentLevel()
    {
        return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.CURRENT_LEVEL, 1);
    }
    public static void setCurrentLevel()
    {
        // Advances the stored level by one; with nothing stored it reads 1 and writes 2.
        PlayerPrefs.SetInt(PreferenceManager.SharedPreference.CURRENT_LEVEL, getCurrentLevel() + 1);
    }

    public static void setIsDefaultValuesAdded()
    {
        // Reads as false until this is called.
        PlayerPrefs.SetInt("IsDefaultValue", 1);
    }
    public static bool getIsDefaultValuesAdded()
    {
        return PlayerPrefs.GetInt("IsDefaultValue", 0) == 1;
    }
}
