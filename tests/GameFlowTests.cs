/*
 * Drives the running game from outside and checks the results: the built level, the sweeping aim,
 * kills, misses, climbing, the boss and its gate, pick-ups, bullet hits and shot sounds. Seen
 * reads the visible state off the scene's objects, and its Until polls a condition while game time
 * passes. xUnit builds a new GameFlowTests for each test, so the constructor gives every test
 * cleared PlayerPrefs and a freshly loaded scene. Parallel runs are switched off for the assembly
 * because all tests share one scene and its static state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the player sees, read off the loaded scene.
static class Seen
{
    public static T Find<T>(string name) where T : Component
    {
        // Only active objects count. When several match, the last one in SceneObjects that holds a
        // T wins, and null means nothing visible has that name.
        return Engine.SceneObjects.Where(go => go.activeInHierarchy && go.name == name)
            .Select(go => go.GetComponent<T>()).LastOrDefault(c => c != null);
    }

    public static string Text(string name) => Find<Text>(name)?.text;

    public static int Lives => GameView.instance.lifeIcons.Count(icon => icon.activeSelf);

    public static int Count<T>() where T : Component => Engine.SceneObjects.Count(go => go.GetComponent<T>() != null);

    // Game time runs in real time, and Task.Delay may end late on a busy machine: waits until done
    // (at most the given seconds) and says whether it is.
    public static bool Until(System.Func<bool> done, float seconds = 5)
    {
        // Polls every 0.05 s, so the default 5 s allows at most 100 waits. done is checked once
        // more after the loop, so a condition met on the last step still passes.
        for (float t = 0; t < seconds && !done(); t += 0.05f) Host.Wait(0.05f);
        return done();
    }
}

// The level, shooting, missing, climbing, the boss, the gate, pick-ups, sounds.
public class GameFlowTests
{
    /// <summary>
    /// These are read again on each use because loading the scene replaces these objects.
    /// </summary>
    GameControl Game => GameControl.instance;
    LevelControl Level => GameControl.instance.levelControl;

    public GameFlowTests()
    {
        PlayerPrefs.DeleteAll();
        GameScene.Load();
        Host.Wait(0.5f);
    }

    [Fact]
    public void StartBuildsLevelOneAndTheAimSweeps()
    {
        Assert.Equal(10, Level.floors.Count);
        Assert.NotEqual(Level.floors[0].firstFlat.color, Level.floors[1].firstFlat.color);
        var floor = Level.GetFloorById(0);
        Assert.Equal(0f, Game.character.transform.localPosition.y);
        // On the first floor the character faces left exactly when the floor does not run right to
        // left; after a climb the rule flips.
        Assert.Equal(!floor.right_to_left, Game.character.shooter.faceLeft);
        Assert.Equal(0, Game.character.shooter.gun.id);
        Assert.False(Level.enemy == null);
        Assert.Equal(floor.upX, Level.enemy.transform.localPosition.x);
        Assert.Equal(("Level 1", "00000", "0", 3), (Seen.Text("Level"), Seen.Text("Score"), Seen.Text("Coin"), Seen.Lives));
        Assert.Contains(Seen.Text("WantedName"), GameData.wanteds.Select(w => w.name));
        var angle = Game.character.shooter.lookRotation;
        Host.Wait(0.1f);
        Assert.NotEqual(angle, Game.character.shooter.lookRotation);
    }

    [Fact]
    public void HeadshotKillsScoresDoubleAndCountsTheStreak()
    {
        var enemy = Level.enemy;
        Vector2 stood = enemy.transform.position;
        Assert.True(Host.Aim("head"));
        Assert.True(enemy.shooter.isDied);
        Assert.True(Level.enemy == null || Level.enemy != enemy);
        Assert.NotEqual(stood, (Vector2)enemy.transform.position);
        // A headshot scores 2, and the HP popup reads -2.
        Assert.Equal(("00002", "x1", "-2"), (Seen.Text("Score"), Seen.Text("Headshots"), Seen.Text("HP")));
        Assert.True(Seen.Count<BloodBead>() >= 5);

        // A body shot ends the streak: the next headshot counts from one again.
        Assert.True(Host.Aim("body"));
        // The body shot adds 1 point (2 + 1 = 3) and ends the streak.
        Assert.Equal("00003", Seen.Text("Score"));
        Assert.True(Host.Aim("head"));
        Assert.Equal("x1", Seen.Text("Headshots"));
    }

    [Fact]
    public void AMissLetsTheEnemyHitBackAndTheLastLifeStartsOver()
    {
        Assert.True(Host.Aim("miss"));
        Assert.True(Seen.Until(() => Seen.Lives == 2 && Game.character.loopAim));

        // With only the last life left, the next miss restarts level 1 at floor 0 with three
        // lives, score zero and a new character object.
        Game.characterLife = 1;
        var character = Game.character;
        Assert.True(Host.Aim("miss"));
        Assert.True(Seen.Until(() => Game.character != character));
        Assert.Equal((1, 0, 3, "00000"), (Game.levelId, Level.floorId, Seen.Lives, Seen.Text("Score")));
    }

    [Fact]
    public void AKillClimbsToTheNextFloorAndBringsTheNextEnemy()
    {
        var floor = Level.GetFloorById(0);
        var height = floor.height;
        var bottom = Level.floors[0];
        Assert.True(Host.Aim("head"));
        Assert.True(Seen.Until(() => Game.character.loopAim));
        Host.Wait(0.5f);
        Assert.Equal(1, Level.floorId);
        Assert.Equal(height, Game.character.transform.localPosition.y, 2);
        Assert.Equal(floor.upX, Game.character.transform.localPosition.x, 2);
        Assert.Equal(floor.right_to_left, Game.character.shooter.faceLeft);
        // A destroyed Unity object compares equal to null. The bottom floor is gone, yet ten
        // floors remain, so one was added above.
        Assert.True(bottom == null);
        Assert.Equal(10, Level.floors.Count);
        Assert.Equal(-450 - height, Level.transform.localPosition.y, 2);
        Assert.Equal(1f / 6, GameView.instance.progressImage.fillAmount, 3);
        Assert.Equal(2, Level.curStep);
        Assert.Equal(Level.GetFloorById(1).upX, Level.enemy.transform.localPosition.x);
        Assert.True(Game.character.loopAim);
    }

    [Fact]
    public void TheBossShowsItsBarAndItsKillOpensTheGateToTheNextLevel()
    {
        // Sets the step to one before the last, so the next kill brings the boss.
        Level.curStep = Level.maxStep - 1;
        Assert.True(Host.Aim("head"));
        Assert.True(Seen.Until(() => GameView.instance.bossShow.gameObject.activeSelf && GameView.instance.progressBar.activeSelf));
        Host.Wait(0.5f);
        var boss = Level.enemy;
        Assert.True(boss.isBoss);
        Assert.Equal(GameData.bossNames[boss.bossId], Seen.Text("BossName"));
        Assert.Equal(1f, GameView.instance.progressImage.fillAmount, 3);
        // Recorded before the kill: afterwards the boss's killed mark must match whether it was
        // wanted.
        bool wanted = GameData.wanteds.Any(w => w.bossId == boss.bossId);

        Assert.True(Host.Aim("head"));
        Assert.True(Level.isPass);
        Assert.False(WarpGate.instance == null);
        Assert.Equal(wanted, GameData.wanteds.Any(w => w.bossId == boss.bossId && w.killed));
        var props = Engine.SceneObjects.Select(go => go.GetComponent<Prop>()).Where(p => p != null).ToList();
        // The boss drops a coin pick-up worth 3 to 5 coins, and no gun.
        Assert.Contains(props, p => p.type == PropType.coin && p.count >= 3 && p.count <= 5);
        Assert.DoesNotContain(props, p => p.type == PropType.gun);

        var score = Seen.Text("Score");
        Assert.True(Seen.Until(() => Game.levelId == 2));
        Assert.Equal((2, 0, "Level 2", score), (Game.levelId, Level.floorId, Seen.Text("Level"), Seen.Text("Score")));
        Assert.True(GameData.coin >= 3);
    }

    [Fact]
    public void PropsAreTakenOnceByWalkingOverThem()
    {
        // Places a pick-up on the character's body inside the level, so the character is already
        // over it.
        Prop Drop(PropType type)
        {
            var prop = Prop.Create(type);
            prop.transform.SetParent(Level.transform, false);
            prop.transform.position = Game.character.shooter.bodyContent.position;
            return prop;
        }
        var coin = Drop(PropType.coin);
        coin.count = 2;
        Drop(PropType.gun).ShowGun(5);
        Game.characterLife = 2;
        Drop(PropType.life);
        Host.Wait(0.2f);
        Assert.True(coin == null);
        Assert.Equal((2, 2, "2"), (GameData.coin, GameData.totalCoin, Seen.Text("Coin")));
        Assert.False(GameData.GetGunLocked(5));
        Assert.Equal(3, Seen.Lives);
        // Taking a life at full health still leaves three, because lives are capped.
        Drop(PropType.life);
        Host.Wait(0.2f);
        Assert.Equal(3, Game.characterLife);
    }

    [Fact]
    public void AShotPlaysTheGunClipOrItsNativePathOnAndroid()
    {
        Engine.PlayedClips.Clear();
        Host.Tap();
        Assert.Contains("gun_0.wav", Engine.PlayedClips);

        // On Android the shot plays the mp3 by its path instead of the wav clip. Waiting for the
        // aim to loop again lets the second tap fire.
        Application.platform = RuntimePlatform.Android;
        Engine.PlayedClips.Clear();
        Assert.True(Seen.Until(() => Game.character.loopAim));
        Host.Tap();
        Assert.Contains("guns_mp3/gun__ev_gun_0.mp3", Engine.PlayedClips);
    }

    [Fact]
    public void BulletsPassTheirShooterAndTheDeadAndAFloorStopsThem()
    {
        Host.Wait(0.5f);
        var enemy = Level.enemy.shooter;
        // Shoots a one-damage bullet for the given shooter and runs one second of game time. It
        // returns the bullet's miss flag, or null if the bullet reported nothing.
        bool? Fire(Shooter source, Vector2 from, Vector2 dir)
        {
            bool? result = null;
            var bullet = Bullet.Create();
            bullet.transform.SetParent(Game.transform, false);
            bullet.transform.position = from;
            bullet.onResult = miss => result = miss;
            bullet.Shoot(new Harm { source = source, value = 1 }, dir);
            Engine.Run(1);
            return result;
        }
        Vector2 body = enemy.bodyContent.position;
        // A bullet passes its own shooter: it reports a miss, and hp stays 1.
        Assert.True(Fire(enemy, body + Vector2.left * 40, Vector2.right));
        Assert.Equal(1, enemy.hp);
        enemy.hp = 0;
        // A dead enemy with hp 0 is passed as well.
        Assert.True(Fire(Game.character.shooter, body + Vector2.left * 40, Vector2.right));
        Assert.Equal(0, enemy.hp);
        Vector2 feet = Game.character.transform.position;
        // A bullet fired down from above the feet is stopped by the floor: it reports a miss, and
        // no bullet is left.
        Assert.True(Fire(Game.character.shooter, feet + Vector2.up * 30, Vector2.down));
        Assert.Equal(0, Seen.Count<Bullet>());
    }
}
