/*
 * Drives the game's screens through Host clicks, typing and drags: gift codes, the wanted bosses
 * and their lottery, the shop pages and grids, and the promo icon. The constructor gives each test
 * cleared PlayerPrefs and a freshly loaded scene. Host.Click returns null when a click goes
 * through, and otherwise returns a reason such as not interactable. Views lists the open views, so
 * tests can check which screens a click opened or closed.
 */
using System.Linq;
using BelviNia.TJAndroid.Ads;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Gift codes, the wanted bosses, the shop and the promo icon.
public class ScreenTests
{
    public ScreenTests()
    {
        PlayerPrefs.DeleteAll();
        GameScene.Load();
        Host.Wait(0.5f);
    }

    static string[] Views => ViewRoot.Main.views.Select(v => v.name.Replace("(Clone)", "")).ToArray();

    [Fact]
    public void AGiftCodeEquipsItsGunAndTheNextShotMovesTheGameOn()
    {
        Assert.Null(Host.Click("Gift"));
        // The right code closes GiftView, sets gift and equips gun 1, while gun 1 stays locked.
        Host.Type("Code", "ACJYX0001");
        Assert.Null(Host.Click("Get"));
        Assert.Equal(new[] { "GameView" }, Views);
        Assert.Equal((1, 1, true, false), (GameControl.instance.character.shooter.gun.id, GameData.characterGunId, GameData.gift, GameData.GetGunLocked(1)));

        Engine.PlayedClips.Clear();
        Assert.True(Host.Aim("head"));
        Assert.Contains("gun_1.wav", Engine.PlayedClips);
        Assert.True(Seen.Until(() => GameControl.instance.levelControl.floorId == 1));
    }

    [Fact]
    public void BadGiftCodesChangeNothing()
    {
        Host.Click("Gift");
        // Each bad code differs from the accepted one in length or in one character. None is
        // taken, so GiftView stays open.
        foreach (var code in new[] { "ACJYX001", "AXJYX0001", "ACJYX0000", "ACJYX5001", "DCJYX0001" })
        {
            Host.Type("Code", code);
            Host.Click("Get");
        }
        Assert.Equal(new[] { "GameView", "GiftView" }, Views);
        Assert.Equal((0, false, 1), (GameData.characterGunId, GameData.gift, GameData.gunsCount));
    }

    [Fact]
    public void AllWantedKilledGivesALotteryAndClosingItResetsTheWanteds()
    {
        var wanteds = GameData.wanteds;
        Engine.PlayedClips.Clear();
        Host.Click("Wanted");
        Assert.Contains("音乐/翻纸音效.mp3", Engine.PlayedClips);
        Assert.Equal(wanteds.Select(w => w.name), Enumerable.Range(0, 5).Select(i => Seen.Text("Wanted" + i + "Name")));
        // The reward stays disabled until all five wanteds are killed.
        Assert.Equal("Reward is not interactable", Host.Click("Reward"));
        Host.Click("Close");

        foreach (var wanted in wanteds)
        {
            Assert.True(GameData.WantedKill(wanted.bossId));
        }
        // Refreshes the HUD so it shows the all-killed marker.
        GameView.instance.ShowWanted();
        Assert.NotNull(Seen.Find<Image>("WantedKilled"));
        Host.Click("Wanted");
        Assert.Equal(5, Enumerable.Range(0, 5).Count(i => Seen.Text("Wanted" + i + "Killed") != null));
        Assert.Null(Host.Click("Reward"));
        Assert.Equal(new[] { "GameView", "WantedView", "RandomLotteryView" }, Views);
        Assert.Equal(2, GameData.gunsCount);
        // Single checks that exactly one gun among 1 to 20 was unlocked, and the lottery names
        // that gun.
        var won = Enumerable.Range(1, 20).Single(id => !GameData.GetGunLocked(id));
        Assert.Equal("Gun " + won, Seen.Text("LotteryReward"));

        // Closing the lottery resets the wanteds: no kill marks, the reward disabled again and the
        // marker gone.
        Host.Click("Close");
        Assert.Equal(new[] { "GameView", "WantedView" }, Views);
        Assert.DoesNotContain(GameData.wanteds, w => w.killed);
        Assert.Equal(0, Enumerable.Range(0, 5).Count(i => Seen.Text("Wanted" + i + "Killed") != null));
        Assert.Equal("Reward is not interactable", Host.Click("Reward"));
        Assert.Null(Seen.Find<Image>("WantedKilled"));
    }

    [Fact]
    public void TheLotteryGivesCoinsWhenNoGunIsLocked()
    {
        // With every gun prefab owned, the lottery pays 100 coins instead.
        for (int i = 0; i < GameScene.GunCount; i++)
        {
            GameData.SetGunLocked(i, false);
        }
        ViewRoot.Main.OpenView(RandomLotteryView.Info);
        Host.Wait(0.2f);
        Assert.Equal(("+100", 100, "100"), (Seen.Text("LotteryReward"), GameData.coin, Seen.Text("Coin")));
    }

    [Fact]
    public void TheShopShowsGunsAndSkinsAndTurnsPages()
    {
        GameData.SetGunLocked(2, false);
        GameData.maxScore = 50;
        GameData.totalCoin = 200;
        Host.Click("Shop");
        Assert.Equal("子弹：1\n伤害：1", Seen.Text("Gun0Info"));
        // Locked gun icons are black, and owned ones are white.
        Assert.Equal(Color.black, Seen.Find<ShopGunGrid>("GunGrid1").iconImage.color);
        Assert.Equal(Color.white, Seen.Find<ShopGunGrid>("GunGrid2").iconImage.color);
        // Skin 1's progress shows the best score out of 100, and the skin stays locked. totalCoin
        // 200 unlocks skin 4, which stays unlocked after totalCoin drops to 0.
        Assert.Equal(("50/100", true), (Seen.Text("Skin1Progress"), GameData.GetSkinLocked(1)));
        Assert.Equal(("已拥有", false), (Seen.Text("Skin4Title"), GameData.GetSkinLocked(4)));
        GameData.totalCoin = 0;
        Assert.False(GameData.GetSkinLocked(4));

        var scroll = Seen.Find<ShopScroll>("Pages");
        var dots = scroll.dotContent;
        Engine.PlayedClips.Clear();
        Host.Click("Next");
        Assert.Equal(1, scroll.pid);
        // A page is 720 wide, so page 1 sits at -720. The current dot takes the highlight colour
        // and the others turn black.
        Assert.Equal(-720, scroll.pageContent.localPosition.x, 2);
        Assert.Equal(Color.black, dots.GetChild(0).GetComponent<Image>().color);
        Assert.Equal(new Color32(255, 208, 0, 255), (Color32)dots.GetChild(1).GetComponent<Image>().color);
        Assert.Contains("音乐/翻页音效.mp3", Engine.PlayedClips);
        // A 10-unit drag snaps back, while a -50 drag turns to the next page.
        Host.Drag("Pages", 10);
        Assert.Equal(1, scroll.pid);
        Host.Drag("Pages", -50);
        Assert.Equal(2, scroll.pid);
        // Last stops at page 0, so three clicks from page 2 end there.
        Host.Click("Last");
        Host.Click("Last");
        Host.Click("Last");
        Assert.Equal(0, scroll.pid);
    }

    [Fact]
    public void AShopClickEquipsAnOwnedGunOrSkinAndALockedOneChangesNothing()
    {
        GameData.SetGunLocked(2, false);
        GameData.totalCoin = 200;
        Host.Click("Shop");
        // An owned gun is equipped at once. Only the equipped gun shows its info, and owned guns
        // keep white icons.
        Assert.Null(Host.Click("GunGrid2"));
        Assert.Equal((2, 2), (GameControl.instance.character.shooter.gun.id, GameData.characterGunId));
        Assert.Equal(("子弹：5\n伤害：1", "", Color.white), (Seen.Text("Gun2Info"), Seen.Text("Gun0Info"), Seen.Find<ShopGunGrid>("GunGrid0").iconImage.color));
        // Gun 5 and skin 1 are locked, so these clicks change nothing.
        Host.Click("GunGrid5");
        Host.Click("SkinGrid1");
        Assert.Equal((2, 2, 0), (GameControl.instance.character.shooter.gun.id, GameData.characterGunId, GameData.characterSkinId));

        Host.Click("SkinGrid4");
        var grid = Seen.Find<ShopSkinGrid>("SkinGrid0");
        // Skin grid 0 switches to its second background once another skin is equipped.
        Assert.Equal((4, grid.bgSprite2), (GameData.characterSkinId, grid.bgImage.sprite));
        Host.Click("Close");
        // The character is rebuilt with skin 4 on the next DoControl.
        GameControl.instance.DoControl();
        Assert.Equal("Character_4(Clone)", GameControl.instance.character.name);
    }

    [Fact]
    public void ThePromoIconShowsOnlyOnceTheAdIsReady()
    {
        var promo = Seen.Find<TJADICON>("AdIcon");
        var group = promo.GetComponent<CanvasGroup>();
        Host.Wait(1);
        // Until an ad icon is set, the promo stays invisible and takes no clicks.
        Assert.Equal((0f, false), (group.alpha, group.blocksRaycasts));
        Assert.Equal("AdIcon is not clickable", Host.Click("AdIcon"));

        var sprite = new Sprite("promo");
        TJMain.Instance.SetIcon(sprite, "https://promo.test/app");
        // The icon fades in within 0.6 s and counts one show. A click opens its address once, and
        // closing the icon destroys it.
        Assert.True(Seen.Until(() => group.alpha == 1, 0.6f));
        Assert.Equal((1f, true, 1), (group.alpha, group.blocksRaycasts, TJMain.Instance.iconShows));
        Assert.Same(sprite, promo.icon.sprite);
        Assert.Null(Host.Click("AdIcon"));
        Assert.Equal(new[] { "https://promo.test/app" }, TJMain.Instance.openedUrls);
        Assert.Null(Host.Click("AdIconClose"));
        Assert.True(promo == null);
    }
}
