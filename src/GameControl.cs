using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Runs the game: builds each level with its character, and moves the game on from each shot's
/// result (climb after a kill, aim again after a hit, the enemy fires back after a miss).
/// </summary>
public class GameControl : EXBehaviour
{
    public static GameControl instance;

    public int levelId = 1;
    public Character character;
    public int characterLife = 3;
    public int score = 0;
    public LevelControl levelControl;

    private int burstHeadCount = 0;
    private bool burstHeadShot = false;
    private int bossId = 0;
    private Vector3 shakeOrigin;

    public override void EXAwake()
    {
        base.EXAwake();
        instance = this;
        shakeOrigin = transform.localPosition;
        GameData.Login();
    }

    public int RandomBossId
    {
        get
        {
            bossId = UnityEngine.Random.Range(0, GameData.bossNames.Length);
            return bossId;
        }
    }

    public string RandomBossName => GameData.bossNames[bossId];

    /// <summary>
    /// Starts level levelId; the level left behind goes with its floors, enemies and character.
    /// </summary>
    public async void DoControl()
    {
        if (levelControl != null)
        {
            Destroy(levelControl.gameObject);
        }
        levelControl = LevelControl.Create();
        levelControl.transform.SetParent(transform, false);
        levelControl.Init(levelId);

        // The character stands on floor 0's first flat, facing its stairs.
        var floor = levelControl.GetFloorById(0);
        character = Character.Create(GameData.characterSkinId);
        character.transform.SetParent(levelControl.transform, false);
        character.transform.localPosition = new Vector2(floor.downX + (floor.right_to_left ? -60 : 60), floor.transform.localPosition.y);
        character.shooter.faceLeft = !floor.right_to_left;
        character.ChangeGun(GameData.characterGunId, true);
        character.shooter.InitHP(characterLife);
        character.shooter.gun.onShotResult = OnShotResult;
        character.shooter.onHarm = OnCharacterHarm;
        character.shooter.onProp = OnProp;

        GameView.instance.ShowSelfLife(characterLife);
        GameView.instance.ShowScore(score);
        GameView.instance.ShowWanted();
        GameView.instance.ShowLevelProgress(0);

        await levelControl.NextStep();
        character.DoAim(true);
    }

    private void OnShotResult(bool miss)
    {
        if (!burstHeadShot)
        {
            burstHeadCount = 0;
        }
        burstHeadShot = false;

        if (levelControl.enemy == null)
        {
            HPTag.Next();
            levelControl.UpFloor(character.shooter, levelControl.floorId, OnArrive);
        }
        else if (!miss)
        {
            HPTag.Next();
            character.DoAim(true);
        }
        else
        {
            EnemyFire();
        }
    }

    private async void OnArrive()
    {
        if (levelControl.isPass)
        {
            // Walks into the gate, then the next level starts with the score and lives kept.
            var gateX = WarpGate.instance.transform.localPosition.x;
            character.shooter.faceLeft = gateX < character.transform.localPosition.x;
            character.shooter.MoveTo(gateX, () =>
            {
                levelId++;
                DoControl();
            });
            return;
        }
        var climbed = levelControl.GetFloorById(levelControl.floorId).height;
        levelControl.floorId++;
        levelControl.RemoveBottomFloor();
        levelControl.NextFloor();
        levelControl.SetColor(-1, 0.3f);
        levelControl.transform.DOLocalMoveY(levelControl.transform.localPosition.y - climbed, 0.3f);
        GameView.instance.ShowLevelProgress(1f * levelControl.curStep / levelControl.maxStep);
        await levelControl.NextStep();
        character.DoAim(true);
    }

    /// <summary>
    /// The enemy turns its gun on the character's body and fires; the character aims again once
    /// that shot has its result, unless it cost the last life.
    /// </summary>
    private async void EnemyFire()
    {
        var enemy = levelControl.enemy.shooter;
        var target = (Vector2)character.shooter.bodyContent.position + ((Vector2)enemy.transform.position - (Vector2)enemy.gunContent.position);
        enemy.LookAt(target, 0.2f);
        await Task.Delay(300);
        enemy.gun.onShotResult = (bool miss) =>
        {
            enemy.gun.onShotResult = null;
            if (characterLife > 0)
            {
                character.DoAim(true);
            }
        };
        await enemy.DoShoot();
    }

    private async void OnCharacterHarm(Harm h)
    {
        characterLife--;
        character.shooter.hp = characterLife;
        GameView.instance.ShowSelfLife(characterLife);
        ShakeCamera(h.source.faceLeft ? Vector2.left : Vector2.right, 20, 0.02f, 2);
        if (characterLife <= 0)
        {
            // No lives left: the character flies off and the game starts over.
            character.shooter.Boom(h.burstHead);
            await Task.Delay(1500);
            levelId = 1;
            characterLife = 3;
            score = 0;
            DoControl();
        }
    }

    private void OnProp(Prop prop)
    {
        // Head and body may both touch one prop: it is taken once.
        if (prop == null || !prop.enabled)
        {
            return;
        }
        prop.enabled = false;
        switch (prop.type)
        {
            case PropType.coin:
                GameData.coin += prop.count;
                GameView.instance.ShowCoinNum();
                break;
            case PropType.life:
                characterLife = Mathf.Min(3, characterLife + 1);
                character.shooter.hp = characterLife;
                GameView.instance.ShowSelfLife(characterLife);
                break;
            case PropType.gun:
                GameData.SetGunLocked(prop.gunId, false);
                break;
        }
        Destroy(prop.gameObject);
    }

    public void AddScore(int n)
    {
        score += n;
        GameView.instance.ShowScore(score);
        if (score > GameData.maxScore)
        {
            GameData.maxScore = score;
        }
    }

    public void OnBurstHead()
    {
        burstHeadShot = true;
        burstHeadCount++;
        GameView.instance.ShowBurstHead(burstHeadCount);
    }

    /// <summary>
    /// Moves along dir by strength and back, count times, time seconds per move.
    /// </summary>
    public void ShakeCamera(Vector2 dir, float strength, float time, int count)
    {
        transform.DOKill();
        transform.localPosition = shakeOrigin;
        var sequence = DOTween.Sequence();
        for (int i = 0; i < count; i++)
        {
            sequence.Append(transform.DOLocalMove(shakeOrigin + (Vector3)(dir * strength), time))
                    .Append(transform.DOLocalMove(shakeOrigin, time));
        }
    }
}
