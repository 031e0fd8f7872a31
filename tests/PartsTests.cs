/*
 * Tests smaller pieces one by one: the per-arity callback tables and their timed store, folder
 * copying, and the KBI instance held on the TJDK object. It also covers the data managers that
 * parse JSON entries, the app's store address and player id, type lookup by namespace and
 * assembly, and several scene effects. Non-scene parts start from Engine.Reset, while scene
 * effects load the game scene and advance time with Engine.Run or Host.Wait. Log captures what
 * code writes to Console.Error, and InFrame starts game code from a coroutine one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using VELMENEX.DevKit;
using VELMENEX.DevKit.Game.Account;
using Xunit;
using Account = VELMENEX.DevKit.Game.Account.Manager;
using Achievements = VELMENEX.DevKit.Game.Achievement.Manager;
using App = VELMENEX.DevKit.APP.Manager;
using Boards = VELMENEX.DevKit.Game.Leaderboard.Manager;
using Shop = VELMENEX.DevKit.Game.IAP.Manager;

public class PartsTests
{
    class Probe : KBI<Probe>
    {
        public int inits;
        public override void OnInit() => inits++;
    }

    class LoginId : APlayerId
    {
        public override string PlayerId => "player-7";
    }

    static string Log(Action act)
    {
        // The old writer is restored in finally, so a throwing act cannot leave Console.Error
        // captured.
        var old = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { act(); } finally { Console.SetError(old); }
        return log.ToString();
    }

    // Calls game code in the next frame, as game scripts do, so its awaits resume in the frame loop.
    static void InFrame(Action act)
    {
        IEnumerator Call() { yield return null; act(); }
        GameControl.instance.StartCoroutine(Call());
    }

    [Fact]
    public void CallbackInfo_KeepsEachArityInItsOwnTable_AndLogsAThrowingHandler()
    {
        var info = new CallbackInfo();
        var got = new List<string>();
        Action boom = () => throw new InvalidOperationException("boom");
        // Each key has a separate table for each arity. Set replaces the handler, so "replaced"
        // never runs, and Add appends after it. Every arity gets a throwing handler followed by a
        // recording one.
        info.Set("k", () => got.Add("replaced"));
        info.Set("k", boom);
        info.Add("k", () => got.Add("0"));
        info.Set<int>("k", a => boom());
        info.Add<int>("k", a => got.Add("1:" + a));
        info.Set<int, int>("k", (a, b) => boom());
        info.Add<int, int>("k", (a, b) => got.Add("2:" + a + b));
        info.Set<int, int, int>("k", (a, b, c) => boom());
        info.Add<int, int, int>("k", (a, b, c) => got.Add("3:" + a + b + c));
        info.Set<int, int, int, int>("k", (a, b, c, d) => boom());
        info.Add<int, int, int, int>("k", (a, b, c, d) => got.Add("4:" + a + b + c + d));
        var log = Log(() =>
        {
            info.Run("k");
            info.Run("k", 1);
            info.Run("k", 1, 2);
            info.Run("k", 1, 2, 3);
            info.Run("k", 1, 2, 3, 4);
            info.Run("other");
        });
        // Each recording handler still ran after its throwing one. Each exception was logged once
        // per arity, five times in all, and running an unknown key does nothing.
        Assert.Equal(new[] { "0", "1:1", "2:12", "3:123", "4:1234" }, got);
        Assert.Equal(5, log.Split("boom").Length - 1);
        Assert.Null(info.Get("other"));
        Assert.Null(info.Get<string>("k"));
    }

    [Fact]
    public void CallbackManager_GetResolvesTheKey_UntilItIsOlderThan300Seconds()
    {
        Engine.Reset();
        var info = new CallbackInfo();
        info.Set("hit", () => { });
        var key = CallbackManager.Set(info);
        Assert.Same(info, CallbackManager.Get(key));
        // An unknown id yields an info with no handlers rather than null.
        Assert.Null(CallbackManager.Get("id-unknown").Get("hit"));
        // Entries expire after 300 seconds: at 299 the key still resolves, and at 301 it is gone.
        Engine.Step(299);
        Assert.Same(info, CallbackManager.Get(key));
        Engine.Step(2);
        Assert.Null(CallbackManager.Get(key).Get("hit"));
    }

    [Fact]
    public void DirectoryEX_CopiesFilesAndSubfolders_KeepingFilesAlreadyThereUnlessOverwriting()
    {
        var root = Path.Combine(Path.GetTempPath(), "direx_" + Guid.NewGuid().ToString("N"));
        string P(params string[] parts) => Path.Combine(root, Path.Combine(parts));
        var from = Directory.CreateDirectory(P("from", "sub", "deep")).Parent.Parent;
        Directory.CreateDirectory(P("to"));
        File.WriteAllText(P("from", "a.txt"), "new");
        File.WriteAllText(P("from", "sub", "deep", "b.txt"), "b");
        File.WriteAllText(P("to", "a.txt"), "old");
        try
        {
            // Without overwrite, the existing to/a.txt keeps "old" while the nested b.txt is
            // copied in; with overwrite, both files take the source content.
            DirectoryEX.Copy(from.FullName, P("to"));
            from.CopyTo(P("fresh"));
            Assert.Equal(("old", "new"), (File.ReadAllText(P("to", "a.txt")), File.ReadAllText(P("fresh", "a.txt"))));
            Assert.Equal(("b", "b"), (File.ReadAllText(P("to", "sub", "deep", "b.txt")), File.ReadAllText(P("fresh", "sub", "deep", "b.txt"))));
            File.WriteAllText(P("to", "sub", "deep", "b.txt"), "old");
            from.CopyTo(P("to"), true);
            Assert.Equal(("new", "b"), (File.ReadAllText(P("to", "a.txt")), File.ReadAllText(P("to", "sub", "deep", "b.txt"))));
        }
        finally { Directory.Delete(root, true); }
    }

    [Fact]
    public void KBI_InstanceIsOnTheTJDKObject_FoundOrMade_AndInitsOnce()
    {
        GameScene.Load();
        // Single fails unless the scene has exactly one TJDK object, and the instance must live on
        // that object.
        var tjdk = Engine.SceneObjects.Single(o => o.name == "TJDK");
        Assert.Same(tjdk, Probe.Instance.gameObject);
        Assert.Equal(1, Probe.Instance.inits);
        // With no TJDK left after the reset and a TJDK prefab asset registered, Instance makes a
        // scene object named TJDK and inits it once.
        Engine.Reset();
        var prefab = Engine.CreateAsset("TJDK prefab");
        var made = Probe.Instance;
        Assert.Contains(made.gameObject, Engine.SceneObjects);
        Assert.Equal(("TJDK", 1, "TJDK prefab"), (made.name, made.inits, prefab.name));
    }

    [Fact]
    public void DataManagers_ParseTheirEntries_SkipABadOrEmptyOne_AndFindByIdAndName()
    {
        Engine.Reset();
        // Entries are JSON with single quotes. Each manager gets one malformed oops, logged as a
        // JsonReaderException, three in all. null and the empty string are dropped without that
        // exception, leaving 2, 2 and 1 entries.
        TJDK.GetComponent<Shop>().dataList = new[] { "{'id':'p1','name':'Coins','price':0.99}", "oops", "null", "{'id':'p2','name':'Gems'}" };
        TJDK.GetComponent<Achievements>().dataList = new[] { "{'id':'a1','name':'First'}", "oops", "", "{'id':'a2','name':'Tenth'}" };
        TJDK.GetComponent<Boards>().dataList = new[] { "oops", "null", "{'id':'b1','name':'Score'}" };
        var log = Log(() => _ = (Shop.Instance, Achievements.Instance, Boards.Instance));
        Assert.Equal(3, log.Split("JsonReaderException").Length - 1);
        Assert.Equal((2, 2, 1), (Shop.GetProducts.Count, Achievements.GetProducts.Count, Boards.GetProducts.Count));
        Assert.Equal((0.99f, "Gems"), (Shop.GetDataByName("Coins").price, Shop.GetDataById("p2").name));
        Assert.Equal(("a2", "First"), (Achievements.GetDataByName("Tenth").id, Achievements.GetDataById("a1").name));
        Assert.Equal(("b1", "Score"), (Boards.GetDataByName("Score").id, Boards.GetDataById("b1").name));
        Assert.Null(Shop.GetDataById("a1"));
        Assert.Null(Boards.GetDataByName("Coins"));
    }

    [Fact]
    public void AppUrl_FollowsThePlatform()
    {
        // iPhone gives the store address built from appid, and Android the store address built
        // from Application.identifier. Any other platform gets a fixed address.
        Engine.Reset();
        TJDK.GetComponent<App>().appid = "123";
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal("https://itunes.apple.com/app/id123", App.AppUrl);
        Application.platform = RuntimePlatform.Android;
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.identifier, App.AppUrl);
        Application.platform = RuntimePlatform.WindowsPlayer;
        Assert.Equal("https://www.baidu.com/", App.AppUrl);
        Engine.Reset();
    }

    [Fact]
    public void PlayerId_IsTheDeviceForVisitors_ElseTheLoginComponents_ElseEmpty()
    {
        Engine.Reset();
        Assert.Equal("", Account.PlayerId);
        // From here on the login id comes from LoginId, as the next assertion shows.
        TJDK.GetComponent<LoginId>();
        Assert.Equal("player-7", Account.PlayerId);
        // A visitor uses the device id even when a login component is present.
        Account.Instance.visitor = true;
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, Account.PlayerId);
    }

    [Fact]
    public void NamespaceClass_ListsTheGameTypesOfANamespace_AndAssembliesFindsByName()
    {
        var devKit = NamespaceClass.Get("VELMENEX.DevKit");
        Assert.Contains(typeof(TJDK), devKit);
        // App's namespace is one level deeper, so App is not listed under the parent namespace.
        Assert.DoesNotContain(typeof(App), devKit);
        // global means types with no namespace, taken only from the game's assembly and not from
        // this test class.
        Assert.Contains(typeof(GameData), NamespaceClass.Get("global"));
        Assert.DoesNotContain(typeof(PartsTests), NamespaceClass.Get("global"));
        Assert.Empty(NamespaceClass.Get("No.Such"));
        Assert.Same(typeof(GameData).Assembly, Assemblies.Get("Game"));
        Assert.Null(Assemblies.Get("No.Such"));
    }

    [Fact]
    public void FloorLamp_DropsInAndLights_OnlyOnce_ThenLiftsAwayAndGoes()
    {
        PlayerPrefs.DeleteAll();
        GameScene.Load();
        Host.Wait(0.2f);
        var floor = GameControl.instance.levelControl.floors[0];
        ShopLamp[] Lamps() => Engine.SceneObjects.SelectMany(o => o.GetComponents<ShopLamp>()).ToArray();
        InFrame(floor.AddLamp);
        Host.Wait(0.2f);
        var lamp = Assert.Single(Lamps());
        Assert.Same(floor.transform.parent, lamp.transform.parent);
        // The lamp starts above 280 and drops in, resting at 280 once its light passes 0.6 alpha.
        Assert.InRange(lamp.transform.localPosition.y, 281, 999);
        Assert.True(Seen.Until(() => lamp.lightImage.color.a > 0.6f));
        Assert.Equal(280, lamp.transform.localPosition.y, 1);
        // A second AddLamp while one lamp is shown adds no further lamp.
        InFrame(floor.AddLamp);
        // Long enough for the lamp to breathe; turning it off stops that too.
        Host.Wait(0.4f);
        Assert.Single(Lamps());
        InFrame(floor.RemoveLamp);
        Host.Wait(0.2f);
        // Turning the lamp off drops its light to zero at once; the lamp then rises and is
        // destroyed.
        Assert.Equal(0, lamp.lightImage.color.a);
        Assert.InRange(lamp.transform.localPosition.y, 281, 6666);
        Assert.True(Seen.Until(() => lamp == null));
        Assert.Empty(Lamps());
    }

    [Fact]
    public void GameTips_ShowsOnlyTheTipAsked()
    {
        GameScene.Load();
        var tips = GameTips.Create();
        tips.Show(1);
        Assert.Equal(new[] { false, true, false }, tips.tips.Select(t => t.activeSelf));
        // Show with an index past the three tips hides all of them.
        tips.Show(3);
        Assert.All(tips.tips, t => Assert.False(t.activeSelf));
    }

    [Fact]
    public void DeathSub_ThrowsTheBodyOffLeftOrRightWithItsSpin_AndRemovesItAfter5s()
    {
        GameScene.Load();
        var left = DeathSub.Create();
        var right = DeathSub.Create();
        var skin = new Sprite("skin");
        left.Set(new Vector3(-1, 1, 1), skin);
        Assert.Equal((-1f, skin), (left.bodyContent.localScale.x, left.skinImage.sprite));
        InFrame(() => { left.Run(Vector2.left); right.Run(Vector2.right); });
        Host.Wait(0.1f);
        Transform l = left.transform.parent, r = right.transform.parent;
        Assert.True(l.localPosition.x < 0 && r.localPosition.x > 0);
        Assert.True(l.localPosition.y > 40 && r.localPosition.y > 40);
        // The left body spins counter-clockwise into 1 to 179 degrees, and the right one into 181
        // to 359, which is a negative turn wrapped.
        Assert.InRange(l.localEulerAngles.z, 1, 179);
        Assert.InRange(r.localEulerAngles.z, 181, 359);
        Host.Wait(0.5f);
        // After 0.1 + 0.5 + 4.2 = 4.8 s, both bodies remain. 0.3 s later, past 5 s, they and their
        // parent are gone.
        Engine.Run(4.2f);
        Assert.False(left == null || right == null);
        Engine.Run(0.3f);
        Assert.True(left == null && right == null && l == null);
    }

    [Fact]
    public void FadeAnimation_LoopsItsAlpha()
    {
        GameScene.Load();
        var fade = new GameObject("Fade").AddComponent<FadeAnimation>();
        fade.cg = fade.gameObject.AddComponent<CanvasGroup>();
        (fade.fade, fade.time1, fade.time2) = (0.2f, 0.5f, 0.5f);
        var seen = new List<float>();
        for (int i = 0; i < 4; i++)
        {
            Engine.Run(0.5f);
            seen.Add(fade.cg.alpha);
        }
        Assert.All(seen, (a, i) => Assert.Equal(i % 2 == 0 ? 0.2f : 1f, a, 2));
    }

    [Fact]
    public void WarpGate_FillsAndMirrorsForRight_ThenPulses()
    {
        GameScene.Load();
        var gate = WarpGate.Create();
        gate.Show(Vector2.right);
        Engine.Run(0.2f);
        // Facing right, the gate fills within 0.2 s and is mirrored by an x scale of -1; by 0.5 s
        // its pulse has brought alpha to 0.6.
        Assert.Equal((1f, -1f), (gate.gateImage.fillAmount, gate.gateImage.transform.localScale.x));
        Engine.Run(0.3f);
        Assert.Equal(0.6f, gate.gateImage.color.a, 2);
    }
}
