/*
 * Drives a character's aim-and-shoot turn. While loopAim is true, each update sweeps
 * shooter.lookRotation back and forth between 0 and 50, mirrors it into the fill of shotAngleShow,
 * and fires on a pointer press. DoAim(true) starts the sweep and sizes both indicators from the
 * gun's sight. DoAim(false) or DoShoot ends the sweep and turns the shooter back to face forward.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Threading.Tasks;

public class Character : EXBehaviour
{
    private float aimSpeed = 50;
    public Shooter shooter;
    public Image shotAngleShow;
    public RectTransform shotLineShow;
    public Sprite skinSprite;
    public string characterName;

    /// <summary>
    /// The empty default lets onShoot() be invoked without a null check.
    /// </summary>
    public System.Action onShoot = () => { };

    public override void EXAwake()
    {
        base.EXAwake();
    }

    public bool loopAim;
    float shotAngleDelta;
    public override void EXUpdate()
    {
        base.EXUpdate();

        if (loopAim)
        {
            // The angle moves by aimSpeed per second, in whichever direction shotAngleDelta
            // currently holds.
            shooter.lookRotation += shotAngleDelta * Time.deltaTime;
            if (shotAngleDelta > 0)
            {
                if (shooter.lookRotation >= 50)
                {
                    shotAngleDelta = -aimSpeed;
                    // Reflects the overshoot back into range and reverses direction, e.g. 53
                    // becomes 47.
                    shooter.lookRotation = 50 - (shooter.lookRotation - 50);
                }
            }
            else
            {
                if (shooter.lookRotation <= 0)
                {
                    shotAngleDelta = aimSpeed;
                    // Mirrors an undershoot, e.g. -2 becomes 2, and the sweep turns upward again.
                    shooter.lookRotation = -shooter.lookRotation;
                }
            }
            // The fill covers a full circle, so the top angle of 50 fills only 50/360, about
            // 0.139.
            shotAngleShow.fillAmount = shooter.lookRotation / 360f;

            if (GameTouch.OnPointerDown)
            {
                // DoShoot is not awaited here; it clears loopAim at once, so the sweep stops on
                // the next frame.
                DoShoot();
            }
        }
        else
        {
            shotAngleShow.gameObject.SetActive(false);
            shotLineShow.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Only two cases act: b true while idle starts aiming, and b false while aiming cancels it.
    /// The other two combinations do nothing.
    /// </summary>
    public void DoAim(bool b, float t = 0.9f)
    {
        if (loopAim)
        {
            if (b)
            { }
            else
            {
                loopAim = false;
                shooter.LookAt((Vector2)transform.position + (shooter.faceLeft ? Vector2.left : Vector2.right), 0.2f);
            }
        }
        else
        {
            if (b)
            {
                // t is the time for one sweep from 0 to 50, so the default 0.9 gives about 55.6
                // per second. The 0.01 floor caps the speed at 5000.
                aimSpeed = 50f / Mathf.Max(0.01f, t);
                shotAngleDelta = aimSpeed;
                loopAim = true;
                shotAngleShow.gameObject.SetActive(true);
                shotLineShow.gameObject.SetActive(true);
                // The line is sight long, and the angle indicator gets a diameter of twice sight,
                // so its radius matches the line.
                shotLineShow.sizeDelta = new Vector2(shooter.gun.sight, 1);
                shotAngleShow.transform.GetComponent<RectTransform>().sizeDelta
                    = new Vector2(shooter.gun.sight * 2, shooter.gun.sight * 2);
                shooter.lookRotation = 0;
                shotAngleShow.fillAmount = 0;
            }

            else
            { }

        }

    }

    /// <summary>
    /// Aiming stops first, then the shooter's shot is awaited, and only then do onShoot and the
    /// 0.3-second turn back to facing forward run.
    /// </summary>
    public async Task DoShoot()
    {
        loopAim = false;
        await shooter.DoShoot();
        onShoot();
        shooter.LookAt((Vector2)transform.position + (shooter.faceLeft ? Vector2.left : Vector2.right), 0.3f);
    }
    public void ChangeGun(int id, bool exp = false)
    {
        // With exp true, the gun changes without being stored in GameData.characterGunId.
        if (!exp) GameData.characterGunId = id;
        shooter.ChangeGun(id);
    }
    public static Character Create(int id)
    {
        // The id picks the prefab name, e.g. 3 gives "Character_3".
        var character = PrefabManager.New("Character_" + id).GetComponent<Character>();
        return character;
    }
}
