/*
 * Fires a weapon for a Shooter and reports whether the whole shot missed. Shoot aims along the
 * shooter's look rotation, then either spawns ammo bullets one by one with interval seconds
 * between them, or, when interval is zero, spawns them all at once with a random spread. Each shot
 * also plays recoil, muzzle tilt, camera shake and a sound. RunBullet counts every bullet in
 * shotCount and tallies results and misses as bullets report back. onShotResult gets true only if
 * every bullet missed, raised at the end of Shoot or by the last bullet result arriving after it.
 */
using System;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 脚本挂载在枪支预制体上
/// 数值信息若不单独配置则使用预制体上的默认值
/// 规则：
///     提供两种射击方式：
///         1、有射击间隔的武器，按间隔逐发在枪口生成子弹
///         2、霰弹枪武器，一次射击发射多发子弹，这些子弹呈散射效果
///     射击会产生后坐力、枪口偏斜、画面震动与射击音
/// </summary>
public class Gun : EXBehaviour
{
    public Sprite sprite;
    public AudioClip audio;
    // 枪口（子弹生成位置）
    public Transform muzzle;
    public CanvasGroup shotFire;
    public string gunName = string.Empty;
    // 触发范围
    public float sight = 100;
    // 子弹数
    public int ammo = 1;
    public int price;
    // 威力（伤害）
    public int power = 1;
    // 后坐力（位移）
    public float recoil = 10;
    // 后坐力过渡时间
    public float recoilTime = 0.02f;
    // 枪口偏斜
    public float slant = 5;
    // 枪口偏斜过渡
    public float slantTime = 0.05f;
    // 单发射击间隔
    public float interval = 0;
    // 霰弹枪子弹散射角度
    public bool slantSymmetry = false;
    public float shrapAngle = 0;
    public Action<bool> onShotResult;
    // 多发子弹发射，在此用于确定射击结果
    // 结果数（当该值与射击数相同时说明除射击且完成结果判定）
    public int resultCount = 0;
    public int shotCount = 0;
    public int shotMiss = 0;

    public int id;

    private bool shotting = false;
    
    // native
    private string nativeAudio;

    public override void EXAwake()
    {
        base.EXAwake();

        // Strips "(Clone)" from the instance name, so a clone of a prefab named G loads
        // "guns_mp3/gun__ev_G.mp3" for Android playback.
        nativeAudio = "guns_mp3/" + "gun__ev_" + name.Replace("(Clone)", null) + ".mp3";
        SoundManager.NativeLoad(nativeAudio);
    }
    
    public async Task Shoot(Shooter who)
    {
        // Counters are reset per shot; shotting stays true until every bullet is spawned so a
        // bullet result cannot report the shot early.
        shotting = true;
        resultCount = 0;
        shotCount = 0;
        shotMiss = 0;

        // 朝向应与枪口朝向一致
        if (who.faceLeft)
        {
            // Facing left mirrors the aim: the angle is negated and applied to the left vector.
            shotDir = Quaternion.Euler(0, 0, -who.lookRotation) * Vector2.left;
        }
        else
        {
            shotDir = Quaternion.Euler(0, 0, who.lookRotation) * Vector2.right;
        }
        
        // 不同武器尽量保持在一个Gun类里，但是循环部分的逻辑不能直接使用条件判断，而应按类型分开实现
        if (interval > 0)
        {
            // 不存在子弹速度的多发情况
            int interval = (int)(this.interval * 1000);

            // Interval becomes whole milliseconds, e.g. 0.15 s gives 150; the delay also follows
            // the last bullet, so three bullets take about 450 ms.
            for (int i = 0; i < ammo; i++)
            {
                RunBullet(who);
                DoRecoil();
                DoSlant();
                DoShake(who.faceLeft ? Vector2.left : Vector2.right, power);
                DoSound();
                await Task.Delay(interval);
            }
        }
        else
        {
            // The first bullet goes straight along shotDir; the other ammo - 1 turn by a random
            // angle in [-shrapAngle/2, shrapAngle/2], e.g. ±15° for 30.
            RunBullet(who);
            for (int i = 0; i < ammo - 1; i++)
            {
                Bullet bullet = RunBullet(who);
                // 散射子弹
                bullet.velocity = Quaternion.Euler(0, 0, (UnityEngine.Random.value * shrapAngle) - shrapAngle / 2f) * bullet.velocity;
            }

            DoRecoil();
            DoSlant();
            // Shake strength grows with pellet count, e.g. power 2 × ammo 6 gives 12, inside
            // DoShake's 5 to 20 clamp.
            DoShake(who.faceLeft ? Vector2.left : Vector2.right, power * ammo);
            DoSound();
        }

        // 若通过射击得到结果就不需要在此进行反馈
        // 若弹药一致为0则说明子弹依然未命中目标，此时应抛出反馈结果
        shotting = false;
        // 可以出现提早发出射击结果的事件出现
        if (resultCount >= shotCount)
        {
            // 结果同步
            onShotResult?.Invoke(shotMiss == shotCount);
        }
    }
    // 流程
    private Vector2 shotDir = Vector2.zero;

    private Bullet RunBullet(Shooter who)
    {
        Bullet bullet = Bullet.Create();
        // Parented to GameControl rather than the gun, so recoil and tilt do not move fired
        // bullets; the world position is set after parenting.
        bullet.transform.SetParent(GameControl.instance.transform, false);
        bullet.transform.position = muzzle.position;

        Harm harm = new Harm
        {
            source = who,
            value = power
        };
        bullet.Shoot(harm, shotDir);
        shotCount++;
        bullet.onResult += (bool miss) =>
        {
            // Only a result that completes the count after Shoot has cleared shotting raises
            // onShotResult here; earlier results just count.
            resultCount++;
            if (miss)
            {
                shotMiss++;
            }

            // 射击完成&&判定完成
            if (!shotting && resultCount >= shotCount)
            {
                // 结果同步
                onShotResult?.Invoke(shotMiss == shotCount);
            }
        };

        RunFire();

        return bullet;
    }
    // 枪口火花
    private void RunFire()
    {
        if (shotFire != null)
        {
            // Flipping the y scale each shot alternates the flash's orientation; it then blinks in
            // and out over 0.05 s each.
            shotFire.transform.localScale = new Vector2(1, -shotFire.transform.localScale.y);
            DOTween.Sequence().Append(shotFire.DOFade(1f, 0.05f))
                              .Append(shotFire.DOFade(0f, 0.05f));
        }
        // 颗粒特效
        GunSmokeEffect effect = GunSmokeEffect.Create();
        effect.transform.SetParent(GameControl.instance.transform, false);
        // Smoke starts 5 units ahead of the muzzle along the shot direction.
        effect.transform.position = (Vector2)muzzle.position + shotDir * 5;
        effect.Show(shotDir);
    }
    // 后坐力效果
    private void DoRecoil()
    {
        // Kicks back by recoil from the current x, then returns to local x 0, e.g. 10 units out
        // and back in 0.02 s each.
        DOTween.Sequence().Append(transform.DOLocalMoveX(transform.localPosition.x - recoil, recoilTime))
                          .Append(transform.DOLocalMoveX(0, recoilTime));
    }
    // 偏斜
    private void DoSlant()
    {
        if (slantSymmetry)
        {
            // Symmetric tilt picks a random angle in [-slant/2, slant/2]; otherwise slant is added
            // to the current angle. Both settle back to zero.
            DOTween.Sequence()
                .Append(transform.DOLocalRotate(new Vector3(0, 0, UnityEngine.Random.value * slant - slant / 2f), slantTime))
                .Append(transform.DOLocalRotate(Vector3.zero, slantTime));
        }
        else
        {
            DOTween.Sequence()
                .Append(transform.DOLocalRotate(new Vector3(0, 0, transform.localEulerAngles.z + slant), slantTime))
                .Append(transform.DOLocalRotate(Vector3.zero, slantTime));
        }
    }
    // 震动
    private void DoShake(Vector2 dir, float k)
    {
        // 0、0.1震动比较频繁
        GameControl.instance.ShakeCamera(dir, Mathf.Clamp(k, 5, 20), 0.02f, 1);
    }

    // 射击音
    private void DoSound()
    {
        // Native
        switch (Application.platform)
        {
            // Android plays the clip loaded natively in EXAwake; other platforms play the
            // AudioClip field.
            case RuntimePlatform.Android:
                if (nativeAudio != null)
                {
                    SoundManager.NativePlay(nativeAudio);
                }
                break;
            default:
                if (audio != null)
                {
                    SoundManager.Play(audio);
                }
                break;
        }
    }
}
