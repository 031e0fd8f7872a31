/*
 * Builds and runs one level: a stack of floors, regular enemies, a boss and the exit gate. Init
 * lays down ten floors and picks a color. Each NextStep then spawns an enemy, the boss at maxStep,
 * or a gate after that, on the floor named by floorId. Each spawned enemy gets an onHarm handler
 * that scores hits and spawns damage tags, camera shake, drops and blood beads. Floors stay in
 * list order with ids counting up from 0, and their colors darken with index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using System.Threading.Tasks;

public class LevelControl : EXBehaviour
{
    /// <summary>
    /// Hue is in degrees and saturation and brightness are in percent, since SetColorHSB divides by
    /// 360 and 100.
    /// </summary>
    private static HSB[] bgColors = new HSB[]
    {
        new HSB(242, 24, 64),
        new HSB(2, 23, 64),
        new HSB(203, 27, 64),
        new HSB(159, 81, 64)
    };

    public Transform floorContent;

    public Transform shooterContent;

    public List<Floor> floors = new List<Floor>();

    public int levelId = 0;

    /// <summary>
    /// Running sum of the added floor heights, which is the y at which the next floor is placed.
    /// </summary>
    private float floorHeight = 0;

    public int maxStep = 6;

    public int curStep = 0;

    public int floorId = 0;

    public Monster enemy = null;

    public bool isPass = false;

    private string bossName = string.Empty;

    /// <summary>
    /// Index into bgColors, -1 until a color is chosen.
    /// </summary>
    public int colorId = -1;

    #region Life
    /// <summary>
    /// Calls NextFloor ten times in total, then SetColor(-1) picks a random palette entry if none
    /// is set yet.
    /// </summary>
    public void Init(int id)
    {
        this.levelId = id;
        NextFloor();
        for (int i = 0; i < 9; i++)
        {
            NextFloor();
        }
        SetColor(-1, 0);
    }

    /// <summary>
    /// With maxStep 6, steps 1 to 5 spawn regular enemies, step 6 awaits the boss entrance, and any
    /// later step adds a gate.
    /// </summary>
    public async Task NextStep()
    {
        this.curStep++;
        if (this.curStep >= this.maxStep)
        {
            if (this.curStep == this.maxStep)
            {
                await AddBoss();
            }
            else
            {
                AddGate();
            }
        }
        else
        {
            AddEnemy();
        }
    }
    #endregion

    #region Action
    /// <summary>
    /// Enables the floor's collision and walks the shooter to its upX. MoveTo gets one combined
    /// callback that flips facing first and then runs cb.
    /// </summary>
    public void UpFloor(Shooter shooter, int fid, Action cb = null)
    {
        var item = GetFloorById(fid);
        item.EnableCollision(true);
        var handle = new Action(() =>
        {
            shooter.faceLeft = !shooter.faceLeft;
        });
        // Delegate combination keeps invocation order, and a null cb leaves handle unchanged.
        handle += cb;
        shooter.MoveTo(item.upX, handle);
    }
    #endregion

    #region AddEnemy
    public void AddEnemy()
    {
        // Spawns a one-HP enemy 640 units out on the side the floor starts from and sends it to
        // upX at double speed.
        this.enemy = PrefabManager.New("Enemy").GetComponent<Monster>();
        this.enemy.transform.SetParent(this.transform, false);

        var floor = GetFloorById(this.floorId);
        floor.EnableCollision(true);
        this.enemy.shooter.faceLeft = floor.right_to_left;

        this.enemy.transform.localPosition = new Vector2(floor.right_to_left ? 640 : -640, floor.transform.localPosition.y + floor.height);
        this.enemy.shooter.InitHP(1);

        this.enemy.shooter.MoveTo(floor.upX, null);
        this.enemy.shooter.moveToSpeedScale = 2;
        this.enemy.shooter.onHarm += (h) =>
        {
            // Each hit scores levelId, doubled on a headshot, so at level 3 a hit gives 3 or 6.
            GameControl.instance.AddScore(h.burstHead ? levelId * 2 : levelId);
            if (h.burstHead)
            {
                GameControl.instance.OnBurstHead();
            }
            if (h.target.isDied)
            {
                enemy = null;
                h.target.Boom(h.burstHead);
                // Kill shake strength is 3 × damage clamped to 15–25, so damage 4 gives 12, which
                // is raised to 15.
                GameControl.instance.ShakeCamera(h.target.faceLeft ? Vector2.right : Vector2.left, Mathf.Clamp(h.value * 3, 15, 25), 0.02f, 2);

                SplashEffect.instance.DoSplash(0.1f, new Color32(255, 255, 255, 128));
                // Range(0, 100) yields 0–99, so this is a 10% coin drop. The life drop below is 5%
                // and happens only while lives are under 3.
                if (UnityEngine.Random.Range(0, 100) < 10)
                {
                    var item = Prop.Create(PropType.coin);
                    item.transform.SetParent(this.transform, false);
                    item.transform.position = (Vector2)h.target.transform.position + new Vector2(UnityEngine.Random.value * 20 - 10, 18);
                }
                if (GameControl.instance.characterLife < 3 && UnityEngine.Random.Range(0, 100) < 5)
                {
                    var item = Prop.Create(PropType.life);
                    item.transform.SetParent(this.transform, false);
                    item.transform.position = (Vector2)h.target.transform.position + new Vector2(UnityEngine.Random.value * 20 - 10, 18);
                }

                // The integer Range excludes its upper bound, so a kill spawns 5 to 10 beads.
                int beadCount = UnityEngine.Random.Range(5, 11);
                for (int i = beadCount; i > 0; i--)
                {
                    var bead = BloodBead.Create(h.target.color, false);
                    bead.transform.SetParent(this.transform, false);
                    bead.transform.position = h.pos;
                    // The base direction follows facing, and the 20–89 degree turn is negated when
                    // facing left. Beads therefore always fly upward on the facing side, at speed
                    // 1000–1499.
                    var shotDir = h.target.faceLeft ? Vector2.left : Vector2.right;
                    var shotAngle = UnityEngine.Random.Range(20, 90);
                    shotAngle = h.target.faceLeft ? -shotAngle : shotAngle;
                    shotDir = Quaternion.Euler(0, 0, shotAngle) * shotDir;
                    shotDir *= UnityEngine.Random.Range(1000, 1500);
                    bead.Shot(shotDir);
                }
            }
            else
            {
                // A hit the target survives shakes with 3 × damage clamped to 10–20.
                GameControl.instance.ShakeCamera(h.target.faceLeft ? Vector2.right : Vector2.left, Mathf.Clamp(h.value * 3, 10, 20), 0.02f, 1);
            }
            // Runs on every hit. Create reuses the current HPTag, so successive hits sum into one
            // red number, placed 45 units to the side the target faces away from.
            var hpTag = HPTag.Create();
            hpTag.transform.SetParent(this.transform, false);
            hpTag.transform.position = new Vector2(h.target.transform.position.x + (h.target.faceLeft ? 45 : -45), h.target.transform.position.y + 100);
            hpTag.Run(-h.value, new Color32(255, 32, 64, 255), new Vector2(h.target.faceLeft ? 0.5f : -0.5f, 1.2f));
            // Hit beads number half the damage with a minimum of 2: damage 7 gives 3 and damage 1
            // gives 2.
            for (int i = Math.Max(2, h.value / 2); i > 0; i--)
            {
                var bead = BloodBead.Create(h.target.color, false);
                bead.transform.SetParent(this.transform, false);
                bead.transform.position = h.pos;
                var shotDir = h.target.faceLeft ? Vector2.left : Vector2.right;
                var shotAngle = UnityEngine.Random.Range(20, 90);
                shotAngle = h.target.faceLeft ? -shotAngle : shotAngle;
                shotDir = Quaternion.Euler(0, 0, shotAngle) * shotDir;
                shotDir *= UnityEngine.Random.Range(1000, 1500);
                bead.Shot(shotDir);
            }
        };
    }
    #endregion

    #region AddGate
    public void AddGate()
    {
        var gate = WarpGate.Create();
        gate.transform.SetParent(this.transform, false);
        var floor = GetFloorById(this.floorId);
        // Puts the gate 360 units in from the floor's starting side on the floor surface, and
        // passes Show the direction pointing toward that side.
        gate.transform.localPosition = new Vector2(floor.right_to_left ? 360 : -360, floor.transform.localPosition.y + floor.height);
        gate.Show(floor.right_to_left ? Vector2.right : Vector2.left);
    }
    #endregion

    #region AddBoss
    public async Task AddBoss()
    {
        int bossId = GameControl.instance.RandomBossId;
        bossName = GameControl.instance.RandomBossName;
        enemy = PrefabManager.New("Boss_" + bossId).GetComponent<Monster>();
        enemy.transform.SetParent(this.transform, false);
        enemy.isBoss = true;
        enemy.bossId = bossId;
        // Boss HP is 4 × (levelId − 1) with a minimum of 1, so level 1 gives 1 and level 3 gives
        // 8.
        enemy.shooter.InitHP(Math.Max(1, 4 * (this.levelId - 1)));
        enemy.shooter.onHarm += OnHarmBoss;
        // Returns after the warning finishes and the entrance tween starts, not when the boss
        // lands.
        await BossComeUp();
    }

    private void OnHarmBoss(Harm h)
    {
        // The boss life bar refreshes on every hit, before the death check.
        GameView.instance.ShowBossLife(enemy.shooter.hpPercent, bossName);
        // Score is levelId² × damage / max HP, rounded. At level 3, damage 2 against 8 HP gives 9
        // × 2 / 8 = 2.25, so 2.
        GameControl.instance.AddScore((int)Mathf.Round(Mathf.Pow(levelId, 2) * h.value / h.target.maxhp));
        if (h.burstHead)
        {
            GameControl.instance.OnBurstHead();
        }
        if (h.target.isDied)
        {
            // Gun drop chance by level: levels 1 to 8 read this table (0% up to level 5, then 20,
            // 40 and 60), and higher levels keep 80.
            var gunGate = new int[] { 0, 0, 0, 0, 0, 20, 40, 60 };

            int rate = 80;
            if (gunGate.Length >= this.levelId)
            {
                rate = gunGate[this.levelId - 1];
            }

            if (UnityEngine.Random.Range(0, 100) < rate)
            {
                var item = Prop.Create(PropType.gun);
                item.ShowGun(enemy.gunId);
                item.transform.SetParent(this.transform, false);
                item.transform.position = (Vector2)h.target.transform.position + new Vector2(UnityEngine.Random.value * 20 - 10, 18);
                // The boss's own gun object is removed when its gun drops as a prop.
                Destroy(enemy.shooter.gun.gameObject);
            }
            if (GameData.WantedKill(enemy.bossId))
            {
                GameView.instance.ShowWantedTag();
            }
            // enemy is still read above for gunId, the gun and bossId, so it is cleared only after
            // those uses.
            enemy = null;
            h.target.Boom(h.burstHead);
            GameControl.instance.ShakeCamera(h.target.faceLeft ? Vector2.right : Vector2.left, Mathf.Clamp(h.value * 3, 20, 30), 0.02f, 2);
            SplashEffect.instance.DoSplash(0.1f, new Color32(255, 255, 255, 128));
            // A boss kill opens the gate at once and marks the level passed.
            AddGate();
            isPass = true;
            var coins = Prop.Create(PropType.coin);
            coins.transform.SetParent(this.transform, false);
            coins.transform.position = (Vector2)h.target.transform.position + new Vector2(UnityEngine.Random.value * 20 - 10, 18);
            // Values run 0–3: 0 gives 3 coins, 1 gives 5, and 2 or 3 give 4, so 4 is the most
            // likely count.
            switch (UnityEngine.Random.Range(0, 4))
            {
                case 0:
                    coins.count = 3;
                    break;
                case 1:
                    coins.count = 5;
                    break;
                default:
                    coins.count = 4;
                    break;
            }
            if (GameControl.instance.characterLife < 3 && UnityEngine.Random.Range(0, 100) < 5)
            {
                var item = Prop.Create(PropType.life);
                item.transform.SetParent(this.transform, false);
                item.transform.position = (Vector2)h.target.transform.position + new Vector2(UnityEngine.Random.value * 20 - 10, 18);
            }
            int beadCount = UnityEngine.Random.Range(7, 11);
            for (int i = beadCount; i > 0; i--)
            {
                // Boss beads are white rather than the target's color.
                var bead = BloodBead.Create(Color.white, false);
                bead.transform.SetParent(this.transform, false);
                bead.transform.position = h.pos;
                var shotDir = h.target.faceLeft ? Vector2.left : Vector2.right;
                var shotAngle = UnityEngine.Random.Range(20, 90);
                shotAngle = h.target.faceLeft ? -shotAngle : shotAngle;
                shotDir = Quaternion.Euler(0, 0, shotAngle) * shotDir;
                shotDir *= UnityEngine.Random.Range(1000, 1500);
                bead.Shot(shotDir);
            }
        }
        else
        {
            GameControl.instance.ShakeCamera(h.target.faceLeft ? Vector2.right : Vector2.left, Mathf.Clamp(h.value * 3, 15, 25), 0.02f, 1);
        }
        var hpTag = HPTag.Create();
        hpTag.transform.SetParent(this.transform, false);
        hpTag.transform.position = new Vector2(h.target.transform.position.x + (h.target.faceLeft ? 45 : -45), h.target.transform.position.y + 100);
        hpTag.Run(-h.value, new Color32(255, 32, 64, 255), new Vector2(h.target.faceLeft ? 0.5f : -0.5f, 1.2f));
        for (int i = Math.Max(2, h.value / 2); i > 0; i--)
        {
            var bead = BloodBead.Create(Color.white, false);
            bead.transform.SetParent(this.transform, false);
            bead.transform.position = h.pos;
            var shotDir = h.target.faceLeft ? Vector2.left : Vector2.right;
            var shotAngle = UnityEngine.Random.Range(20, 90);
            shotAngle = h.target.faceLeft ? -shotAngle : shotAngle;
            shotDir = Quaternion.Euler(0, 0, shotAngle) * shotDir;
            shotDir *= UnityEngine.Random.Range(1000, 1500);
            bead.Shot(shotDir);
        }
    }

    private async Task BossComeUp()
    {
        // Places the boss 640 units out on the starting side and 150 above the floor, waits for
        // the warning, then curves it down onto upX in 0.4 s. Landing shakes the camera and shows
        // the life bar.
        var floor = GetFloorById(this.floorId);
        floor.EnableCollision(true);
        this.enemy.shooter.faceLeft = floor.right_to_left;

        var floorY = floor.transform.localPosition.y + floor.height;
        var floorX = floor.upX;
        this.enemy.transform.localPosition = new Vector2(floor.right_to_left ? 640 : -640, floorY + 150);

        // The boss is held here, since a kill during the entrance clears enemy before it lands.
        var boss = this.enemy;
        var cb = new Action(() =>
        {
            GameControl.instance.ShakeCamera(Vector2.down, 15, 0.02f, 3);
            GameView.instance.ShowBossLife(boss.shooter.hpPercent, bossName);
        });
        await GameView.instance.ShowBossWarning();
        float tx = floorX - this.enemy.transform.localPosition.x;
        float ty = floorY - this.enemy.transform.localPosition.y;
        // p1 sits a third of the horizontal gap back from the landing point and three quarters of
        // the drop above it. With upX 200 and start x 640, tx is −440 and ty is −150, so p1 is
        // about (346.7, floorY + 112.5).
        var p1 = new Vector2(floorX - tx / 3, floorY - 3 * ty / 4);
        var p2 = new Vector2(floorX, floorY);
        this.enemy.transform.DOLocalPath(new Vector3[] { p1, p2 }, 0.4f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.OutSine).OnComplete(() =>
        {
            cb();
        });
    }
    #endregion

    #region Color
    public void SetColor(int id = -1, float t = 0)
    {
        var hsb = GetColorHSB(id);
        SetColorHSB(hsb,t);
    }

    public HSB GetColorHSB(int id = -1)
    {
        // A negative id keeps the current colorId and picks a random one only when none is set. A
        // non-negative id becomes colorId and must be a valid bgColors index.
        if (id < 0)
        {
            if (colorId < 0)
            {
                colorId = UnityEngine.Random.Range(0, bgColors.Length);
            }
        }
        else
        {
            colorId = id;
        }
        return bgColors[colorId];
    }

    public void SetColorHSB(HSB hsb, float t = 0)
    {
        float h = hsb.h, s = hsb.s, b = hsb.b;
        for (var i = 0; i < floors.Count(); i++)
        {
            // Brightness drops 12% per floor index: b 64 at index 2 gives 64 × 0.7744 ≈ 49.6,
            // passed in as 0.496.
            var col = Color.HSVToRGB(h / 360, s / 100, b * Mathf.Pow(0.88f, i) / 100);
            floors[i].SetColor(new Color(col.r, col.g, col.b, 1), t);
        }
    }
    #endregion

    #region BaseFloor
    public Floor GetFloorById(int id)
    {
        // Linear search by id that returns null when no floor matches, and callers use the result
        // directly.
        foreach (var i in floors)
        {
            if (i.id == id)
            {
                return i;
            }
        }
        return null;
    }

    public void NextFloor()
    {
        // Step count grows with level: levels 1–2 get 2–3, levels 3–5 get 2–4, levels 6–8 get 2–5,
        // and all others get 3–6.
        switch (this.levelId)
        {
            case 1:
            case 2:
                {
                    AddFloor(UnityEngine.Random.Range(2, 4));
                    break;
                }
            case 3:
            case 4:
            case 5:
                {
                    AddFloor(UnityEngine.Random.Range(2, 5));
                    break;
                }
            case 6:
            case 7:
            case 8:
                {
                    AddFloor(UnityEngine.Random.Range(2, 6));
                    break;
                }
            default:
                {
                    AddFloor(UnityEngine.Random.Range(3, 7));
                    break;
                }
        }
    }

    public Floor AddFloor(int step)
    {
        // The first floor gets id 0 and fromL false, and each later one takes the previous id + 1
        // and the opposite direction.
        var fid = 0;
        var fromL = false;
        if (this.floors.Count > 0)
        {
            fid = this.floors.Last().id + 1;
            fromL = !this.floors.Last().right_to_left;
        }
        var floor = Floor.Create();
        this.floors.Add(floor);
        floor.transform.SetParent(this.floorContent, false);

        floor.Init(step, fromL);
        floor.id = fid;

        // Placed at the current stack height, at x ±360 by direction. SetAsFirstSibling puts it
        // first among floorContent's children, so it renders behind the earlier floors.
        floor.transform.localPosition = new Vector2(fromL ? -360 : 360, this.floorHeight);
        floor.transform.SetAsFirstSibling();
        floorHeight += floor.height;
        return floor;
    }

    public void RemoveBottomFloor()
    {
        // floors[0] is the oldest and lowest floor, and it leaves the list before Remove is called
        // on it.
        var item = floors[0];
        floors.RemoveAt(0);
        item.Remove(0);
    }

    public void RemoveAllFloor()
    {
        // Calls Remove on each floor but leaves the list itself unchanged.
        foreach (var floor in floors)
        {
            floor.Remove(0);
        }
    }
    #endregion

    public static LevelControl Create()
    {
        var item = PrefabManager.New("LevelControl").GetComponent<LevelControl>();
        return item;
    }
}
