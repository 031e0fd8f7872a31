// Stand-in for the engine's player: runs the player's commands on the loaded scene and prints the
// screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using BelviNia.TJAndroid.Ads;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    const float Frame = 1 / 60f;

    public static void Wait(float seconds)
    {
        Engine.RunRealTime(seconds, Frame);
    }

    public static void Tap()
    {
        Engine.Press();
        Wait(0.5f);
    }

    /// <summary>
    /// Waits until the enemy stands still and the sight is about to point at its head, at its body,
    /// or well off both ("miss"), then taps. False when that does not happen within ten seconds.
    /// </summary>
    public static bool Aim(string where)
    {
        float last = float.NaN;
        Vector2 enemyLast = Vector2.zero;
        for (float t = 0; t < 10; t += Frame)
        {
            Wait(Frame);
            var control = GameControl.instance;
            var character = control.character;
            var enemy = control.levelControl != null ? control.levelControl.enemy : null;
            if (character == null || enemy == null || !character.loopAim)
            {
                last = float.NaN;
                continue;
            }
            Vector2 enemyPos = enemy.transform.position;
            var now = character.shooter.lookRotation;
            var next = now + (now - last);
            last = now;
            if (enemyPos != enemyLast)
            {
                enemyLast = enemyPos;
                continue;
            }
            var head = AngleTo(character.shooter, Part(enemy.shooter, BodyPart.head));
            var body = AngleTo(character.shooter, Part(enemy.shooter, BodyPart.body));
            bool fire = where == "head" ? Math.Abs(next - head) < 1f
                : where == "body" ? Math.Abs(next - body) < 1f
                : Math.Abs(next - head) > 15 && Math.Abs(next - body) > 15;
            if (fire && !float.IsNaN(next))
            {
                Tap();
                return true;
            }
        }
        return false;
    }

    static Vector2 Part(Shooter shooter, BodyPart part)
    {
        return shooter.GetComponentsInChildren<ShooterBody>().First(b => b.bodyPart == part).transform.position;
    }

    // The aim angle at which the shooter's bullets cross the point.
    static float AngleTo(Shooter shooter, Vector2 point)
    {
        var v = point - (Vector2)shooter.gunContent.position;
        var angle = Vector2.Angle(shooter.faceLeft ? Vector2.left : Vector2.right, v);
        return v.y < 0 ? -angle : angle;
    }

    static IEnumerable<T> Shown<T>() where T : Component
    {
        return Engine.SceneObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>());
    }

    public static string Click(string name)
    {
        var button = Shown<Button>().LastOrDefault(b => b.name == name);
        if (button == null)
        {
            return "no button " + name;
        }
        for (var t = button.transform; t != null; t = t.parent)
        {
            var group = t.GetComponent<CanvasGroup>();
            if (group != null && !group.blocksRaycasts)
            {
                return name + " is not clickable";
            }
        }
        if (!button.interactable)
        {
            return name + " is not interactable";
        }
        button.onClick.Invoke();
        Wait(0.5f);
        return null;
    }

    public static string Type(string name, string text)
    {
        var field = Shown<InputField>().LastOrDefault(f => f.name == name);
        if (field == null)
        {
            return "no input field " + name;
        }
        field.text = text;
        return null;
    }

    public static string Drag(string name, float dx)
    {
        var go = Engine.SceneObjects.LastOrDefault(g => g.activeInHierarchy && g.name == name);
        if (go == null)
        {
            return "no object " + name;
        }
        Engine.Drag(go, new Vector2(dx, 0));
        Wait(0.5f);
        return null;
    }

    /// <summary>
    /// Runs one command line; returns what went wrong, or null.
    /// </summary>
    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return null;
        }
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return null;
            case "tap":
                Tap();
                return null;
            case "aim":
                return Aim(words.Length > 1 ? words[1] : "head") ? null : "nothing to aim at";
            case "click":
                return Click(words[1]);
            case "type":
                return Type(words[1], words.Length > 2 ? words[2] : string.Empty);
            case "drag":
                return Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
            default:
                return "unknown command " + words[0];
        }
    }

    static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    /// <summary>
    /// What the screen shows: texts on screen, lives, bars, views, the world, and the sounds
    /// played and addresses opened since the last call.
    /// </summary>
    public static string Screen()
    {
        var s = new StringBuilder();
        var texts = Shown<Text>().Where(t => !string.IsNullOrEmpty(t.text) && Math.Abs(t.transform.position.x) <= 360);
        s.AppendLine("texts: " + string.Join(" | ", texts.Select(t => t.name + "=" + t.text.Replace("\n", " "))));
        var view = GameView.instance;
        if (view != null)
        {
            s.Append("lives: " + view.lifeIcons.Count(l => l.activeSelf));
            if (view.progressBar.activeSelf)
            {
                s.Append(view.bossShow.gameObject.activeSelf ? "  boss bar: " : "  progress: ");
                s.Append(F(view.progressImage.fillAmount));
            }
            s.AppendLine();
        }
        s.AppendLine("views: " + string.Join(", ", ViewRoot.Main.views.Where(v => v != null).Select(v => v.name.Replace("(Clone)", ""))));
        var control = GameControl.instance;
        if (control != null && control.levelControl != null && control.character != null)
        {
            var level = control.levelControl;
            s.Append("world: level " + control.levelId + ", floor " + level.floorId + ", step " + level.curStep + "/" + level.maxStep);
            s.Append("; character at " + Where(control.character.shooter) + " gun " + control.character.shooter.gun.id);
            if (level.enemy != null)
            {
                s.Append("; " + (level.enemy.isBoss ? "boss" : "enemy") + " at " + Where(level.enemy.shooter) + " hp " + level.enemy.shooter.hp + "/" + level.enemy.shooter.maxhp);
            }
            if (WarpGate.instance != null)
            {
                s.Append("; gate at " + F(WarpGate.instance.transform.localPosition.x));
            }
            s.AppendLine();
        }
        if (Engine.PlayedClips.Count > 0)
        {
            s.AppendLine("sounds: " + string.Join(", ", Engine.PlayedClips));
            Engine.PlayedClips.Clear();
        }
        if (TJMain.Instance.openedUrls.Count > 0)
        {
            s.AppendLine("opened: " + string.Join(", ", TJMain.Instance.openedUrls));
            TJMain.Instance.openedUrls.Clear();
        }
        return s.ToString();
    }

    static string Where(Shooter shooter)
    {
        var p = shooter.transform.localPosition;
        return "(" + F(p.x) + ", " + F(p.y) + ") facing " + (shooter.faceLeft ? "left" : "right");
    }
}
