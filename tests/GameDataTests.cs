/*
 * Checks what GameData keeps in PlayerPrefs: coins and their running total, best score, skin,
 * gift, gun and skin locks, the five wanted bosses and daily logins. Each test clears PlayerPrefs
 * first, and loading the game scene logs the player in and reads the saved values.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameDataTests
{
    // What the game wrote is there again after saving, quitting and starting anew.
    [Fact]
    public void GameData_SurvivesARestart()
    {
        // A fresh file name for each run keeps data from other runs out.
        var file = Path.Combine(Path.GetTempPath(), "prefs_" + Guid.NewGuid().ToString("N") + ".json");
        PlayerPrefs.FilePath = file;
        try
        {
            PlayerPrefs.DeleteAll();
            GameScene.Load();
            Host.Wait(0.2f);
            // Raising to 250 and then lowering to 50 leaves coin 50 and totalCoin 250, because
            // only raises add to the total.
            GameData.coin = 250;
            GameData.coin = 50;
            (GameData.maxScore, GameData.characterSkinId, GameData.gift) = (1234, 2, true);
            GameData.SetGunLocked(3, false);
            GameData.SetSkinLocked(2, false);
            var wanteds = GameData.wanteds;
            GameData.WantedKill(wanteds[2].bossId);
            // After clearing memory and loading the file, only values written to the file come
            // back, as after a restart.
            PlayerPrefs.Save();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Load();
            GameScene.Load();
            Host.Wait(0.2f);
            Assert.Equal((50, 250, 1234, 2, true, 1), (GameData.coin, GameData.totalCoin, GameData.maxScore, GameData.characterSkinId, GameData.gift, GameData.dailyLoginCount));
            Assert.Equal((false, true, false, true), (GameData.GetGunLocked(3), GameData.GetGunLocked(4), GameData.GetSkinLocked(2), GameData.GetSkinLocked(3)));
            Assert.Equal(wanteds.Select(w => w.bossId), GameData.wanteds.Select(w => w.bossId));
            Assert.Equal(new[] { false, false, true, false, false }, GameData.wanteds.Select(w => w.killed));
        }
        finally
        {
            // Points PlayerPrefs away from the file before deleting it.
            PlayerPrefs.FilePath = null;
            File.Delete(file);
        }
    }

    [Fact]
    public void Coin_RaisingAddsToTotal_SpendingLowersOnlyCoin()
    {
        PlayerPrefs.DeleteAll();
        // Trace: +100 gives coin 100 and total 100; -60 gives coin 40 with the total still 100;
        // +30 gives coin 70 and total 130.
        GameData.coin += 100;
        GameData.coin -= 60;
        Assert.Equal((40, 100), (GameData.coin, GameData.totalCoin));
        GameData.coin += 30;
        Assert.Equal((70, 130), (GameData.coin, GameData.totalCoin));
    }

    [Fact]
    public void Wanted_FiveDifferentBosses_EachKilledOnce_ResetDrawsNewUnkilled()
    {
        PlayerPrefs.DeleteAll();
        var first = GameData.wanteds;
        var boss = first[0].bossId;
        // First throws if every boss is wanted, so bossNames must hold more than five names.
        var notWanted = Enumerable.Range(0, GameData.bossNames.Length).First(id => first.All(w => w.bossId != id));
        // Only the first kill of a wanted boss returns true.
        Assert.True(GameData.WantedKill(boss));
        Assert.False(GameData.WantedKill(boss));
        Assert.False(GameData.WantedKill(notWanted));
        Assert.Equal(1, GameData.wanteds.Count(w => w.killed));
        // The draw is random, so it is repeated.
        for (int i = 0; i < 10; i++)
        {
            GameData.ResetWanted();
            var drawn = GameData.wanteds;
            Assert.Equal(5, drawn.Select(w => w.bossId).Distinct().Count());
            Assert.All(drawn, w => Assert.Equal((GameData.bossNames[w.bossId], false), (w.name, w.killed)));
        }
    }

    // GameControl's Awake logs the player in each time the scene loads.
    [Fact]
    public void DailyLogin_ANewDayAddsOne_TheSameDayDoesNot()
    {
        PlayerPrefs.DeleteAll();
        GameScene.Load();
        Assert.Equal((1, DateTime.Now.ToString("yyyy-MM-dd")), (GameData.dailyLoginCount, PlayerPrefs.GetString("lastLoginDay")));
        GameScene.Load();
        Assert.Equal(1, GameData.dailyLoginCount);
        // Backdating the stored day makes the next load count as a new day.
        PlayerPrefs.SetString("lastLoginDay", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
        GameScene.Load();
        Assert.Equal(2, GameData.dailyLoginCount);
    }

    [Fact]
    public void Locks_OnlyGunAndSkin0OwnedAtFirst_GunsCountCountsUnlockedGunPrefabs()
    {
        PlayerPrefs.DeleteAll();
        GameScene.Load();
        Assert.Equal((false, true, false, true), (GameData.GetGunLocked(0), GameData.GetGunLocked(1), GameData.GetSkinLocked(0), GameData.GetSkinLocked(1)));
        Assert.Equal(1, GameData.gunsCount);
        GameData.SetGunLocked(5, false);
        // Index GunCount is past the last gun prefab, so only gun 5 raises gunsCount to 2.
        GameData.SetGunLocked(GameScene.GunCount, false);
        Assert.Equal(2, GameData.gunsCount);
    }
}
