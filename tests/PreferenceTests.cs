using System;
using Xunit;

public class PreferenceTests : GameTest
{
    [Fact]
    public void SavedProgressKeepsFirstEpisodeAndLevelOpen()
    {
        Assert.True(PreferenceManager.getEpisodeUnlockedStatus(1));
        Assert.False(PreferenceManager.getEpisodeUnlockedStatus(2));
        PreferenceManager.SaveEpisodeUnlocked(2);
        Assert.True(PreferenceManager.getEpisodeUnlockedStatus(2));
        Assert.True(PreferenceManager.GetIsLevelComplete(1, 1));
        Assert.False(PreferenceManager.GetIsLevelComplete(1, 3));
        PreferenceManager.SetIsLevelComplete(1, 3, true);
        Assert.True(PreferenceManager.GetIsLevelComplete(1, 3));
        Assert.Equal(0, PreferenceManager.getLevelStars(1, 2));
        PreferenceManager.setLevelStars(1, 2, 3);
        Assert.Equal(3, PreferenceManager.getLevelStars(1, 2));
        Assert.Equal(1, PreferenceManager.getCurrentLevel());
        PreferenceManager.setCurrentLevel();
        Assert.Equal(2, PreferenceManager.getCurrentLevel());
        PreferenceManager.setPlayedLevel();
        Assert.Equal(1, PreferenceManager.getPlayedLevels());
        PreferenceManager.setToTalKilledEnemies(7);
        Assert.Equal(7, PreferenceManager.totalKilledEnemies());
        Assert.False(PreferenceManager.getHasTutorialPlayed());
        PreferenceManager.setTutorialPlayed();
        Assert.True(PreferenceManager.getHasTutorialPlayed());
        Assert.False(PreferenceManager.getHasTutorialPlayed(3));
        PreferenceManager.setTutorialPlayed(3);
        Assert.True(PreferenceManager.getHasTutorialPlayed(3));
        Assert.False(PreferenceManager.getIsDefaultValuesAdded());
        PreferenceManager.setIsDefaultValuesAdded();
        Assert.True(PreferenceManager.getIsDefaultValuesAdded());
    }

    [Fact]
    public void WalletStartsWithItsFirstRunValuesAndNeverGoesBelowZero()
    {
        Assert.Equal(50, PreferenceManager.GetCash());
        PreferenceManager.addCash(20);
        Assert.Equal(70, PreferenceManager.GetCash());
        PreferenceManager.addCash(-100);
        Assert.Equal(0, PreferenceManager.GetCash());
        Assert.Equal(1500, PreferenceManager.GetCoins());
        PreferenceManager.addCoins(-1600);
        Assert.Equal(0, PreferenceManager.GetCoins());
        PreferenceManager.addGameCoins(250);
        Assert.Equal(250, PreferenceManager.GetGameCoins());
        PreferenceManager.addGameCoins(-2000);
        Assert.Equal(0, PreferenceManager.GetGameCoins());
        Assert.Equal(1000, PreferenceManager.GetGameGold());
        PreferenceManager.addGameGold(50);
        Assert.Equal(1050, PreferenceManager.GetGameGold());
        PreferenceManager.addGameGold(-5000);
        Assert.Equal(0, PreferenceManager.GetGameGold());
        Assert.Equal(0, PreferenceManager.GetPurchasedCoins());
        PreferenceManager.setPurchasedCoins(300);
        Assert.Equal(300, PreferenceManager.GetPurchasedCoins());
    }

    [Fact]
    public void InventoryAndFlagsAreKept()
    {
        Assert.True(PreferenceManager.GetIsWeaponBought(0));
        Assert.False(PreferenceManager.GetIsWeaponBought(2));
        PreferenceManager.SetIsWeaponBought(2);
        Assert.True(PreferenceManager.GetIsWeaponBought(2));
        PreferenceManager.setPurchasedGunItem(Constant.Guns.Pistol);
        Assert.Equal("Pistol", PreferenceManager.getPurchasedGunItem(Constant.Guns.Pistol));
        Assert.Equal("", PreferenceManager.getPurchasedGunItem(Constant.Guns.KnifeGun));
        Assert.Equal(-1, PreferenceManager.getHunterWeaponCount());
        PreferenceManager.saveHunterWeaponCount(3);
        PreferenceManager.consumeHunterWeapon();
        Assert.Equal(1, PreferenceManager.getHunterWeaponCount());
        Assert.Equal(-1f, PreferenceManager.getFuelValue());
        PreferenceManager.setFuelValue(2.5f);
        Assert.Equal(2.5f, PreferenceManager.getFuelValue());
        PreferenceManager.addFuelCount(5);
        Assert.Equal(4, PreferenceManager.GetFuelCount());
        Assert.Equal(0, PreferenceManager.GetGrenadeCount());
        PreferenceManager.addGrenadeCount(2);
        Assert.Equal(2, PreferenceManager.GetGrenadeCount());
        Assert.False(PreferenceManager.getIsAdsRemoved() || PreferenceManager.GetHasLikedFB() || PreferenceManager.getRatedUs());
        PreferenceManager.SaveIsAdsRemoved();
        PreferenceManager.SetHasLikedFB();
        PreferenceManager.hasRatedUs();
        Assert.True(PreferenceManager.getIsAdsRemoved() && PreferenceManager.GetHasLikedFB() && PreferenceManager.getRatedUs());
        Assert.Equal(DateTime.MinValue, PreferenceManager.getGameCloseTime());
        PreferenceManager.setGameCloseTime();
        Assert.True(DateTime.Now - PreferenceManager.getGameCloseTime() < TimeSpan.FromMinutes(1));
    }
}
