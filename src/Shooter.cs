/*
 * Drives one shooter character: its gun, hit points, how it aims and walks, and how it flies apart
 * when killed. EXAwake links every child ShooterBody back to this object, so their contacts reach
 * CollisionEnter and StayGround. LookAt and MoveTo only record a target, and EXFixedUpdate moves
 * toward that target at each physics step. StayGround starts a hop in the middle of a walk, and
 * EXFixedUpdate plays that hop out as a parabola. DoHarm lowers hp and tells onHarm listeners,
 * while Boom plays the death fling.
 */
using DG.Tweening;
using System.Threading.Tasks;
using UnityEngine;
using System;

public class Shooter : EXBehaviour
{
    public Gun gun;
    public Transform bodyContent;
    public Transform gunContent;

    /// <summary>
    /// Starts as an empty array so that it is never null before RegisterBody runs.
    /// </summary>
    private ShooterBody[] bodys = Array.Empty<ShooterBody>();

    public int colorId;
    public Color color => shooterColor[colorId];
    public static Color[] shooterColor = new[] { Color.white,
        new Color32(58,219,36,255),
        new Color32(0,183,255,255),
        new Color32(237,131,31,255),
    };

    public override void EXAwake()
    {
        base.EXAwake();
        RegisterBody();
    }

    public void RegisterBody()
    {
        // This overload skips inactive children, so a body part that is activated later is only
        // linked if this method is called again.
        bodys = GetComponentsInChildren<ShooterBody>();
        foreach (var body in bodys)
        {
            body.shooter = this;
        }
    }

    public float lookRotation
    {
        // Maps the 0..360 Euler angle to -180..180, so 350 reads back as -10.
        get { return gunContent.localEulerAngles.z > 180 ? gunContent.localEulerAngles.z - 360 : gunContent.localEulerAngles.z; }
        set { gunContent.localEulerAngles = new Vector3(0, 0, value); }
    }
    public bool faceLeft
    {
        get { return transform.localScale.x < 0; }
        set
        {
            // Replaces the whole scale with ±1, so any other scale on this transform is lost.
            if (value)
                transform.localScale = new Vector3(-1, 1, 1);
            else
                transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public bool isDied => hp <= 0;

    public async Task DoShoot()
    {
        await gun.Shoot(this);
    }
    public void ChangeGun(int id)
    {
        // The new gun reports its shots to whoever listened to the old one.
        System.Action<bool> onShotResult = null;
        if (gun != null)
        {
            onShotResult = gun.onShotResult;
            Destroy(gun.gameObject);
        }
        // Passing false to SetParent makes the new gun keep the prefab's local pose, now relative
        // to gunContent.
        var g = PrefabManager.New("gun_" + id).GetComponent<Gun>();
        g.transform.SetParent(gunContent, false);
        g.id = id;
        g.onShotResult = onShotResult;
        gun = g;
    }

    bool lookingAt;
    float lookAtAngle;
    float lookAtTime;
    public void LookAt(Vector2 pos, float time)
    {
        var v = pos - (Vector2)transform.position;
        // Vector2.Angle is unsigned (0..180), so the next line takes the sign from v.y; a target
        // straight below gives -90.
        lookAtAngle = Vector2.Angle(faceLeft ? Vector2.left : Vector2.right, v);
        lookAtAngle = v.y < 0 ? -lookAtAngle : lookAtAngle;
        lookAtTime = time;
        lookingAt = true;
    }

    public static float moveSpeed = 720;
    bool movingTo;
    float moveToHeight;
    float moveToHeightT;
    float moveToHeightG;
    float moveToHeightV;
    float moveToHeightMT;
    float moveToX;
    System.Action moveToCallback = () => { };
    public float moveToSpeedScale = 1f;
    public void MoveTo(float x, System.Action cb = null)
    {
        moveToX = x;
        moveToSpeedScale = 1;
        // A callback that is still pending is replaced without being invoked.
        moveToCallback = cb;
        movingTo = true;
    }
    public override void EXFixedUpdate()
    {
        base.EXFixedUpdate();
        if (lookingAt)
        {
            if (lookAtTime > 0)
            {
                // v is the share of the remaining time used up by this step, and the gun turns
                // that share of the remaining gap; with 0.1 s and 0.02 s steps it turns 20%, then
                // 25%, and so on, then snaps when v reaches 1.
                var v = Time.fixedDeltaTime / lookAtTime;
                if (v < 1)
                {
                    lookAtTime -= Time.fixedDeltaTime;
                    lookRotation += (lookAtAngle - lookRotation) * v;
                }
                else
                {
                    lookRotation = lookAtAngle;
                    lookingAt = false;
                }
            }
            else
            {
                lookingAt = false;
            }
        }
        if (movingTo)
        {
            float dx = 0;
            float dy = 0;

            // The scale is read before the hop block can reset it, so the landing step still moves
            // at the slower hop speed.
            var scale = moveToSpeedScale;

            if (moveToHeight > 0f)
            {
                // The height uses h(t) = V·t − ½·G·t², and dy is the difference in height between
                // the last step and this one.
                var h = moveToHeightV * moveToHeightT - 0.5f * moveToHeightG * Mathf.Pow(moveToHeightT, 2);
                moveToHeightT += Time.fixedDeltaTime;
                if (moveToHeightT > moveToHeightMT)
                {
                    // Clamping t makes the last step land exactly on h(MT), which is the step
                    // height, and then ends the hop.
                    moveToHeightT = moveToHeightMT;
                    moveToHeight = 0f;
                    moveToSpeedScale = 1;
                }

                var h2 = moveToHeightV * moveToHeightT - 0.5f * moveToHeightG * Mathf.Pow(moveToHeightT, 2);
                dy = h2 - h;
            }

            dx += moveSpeed * scale * Time.fixedDeltaTime;

            var nx = moveToX - transform.localPosition.x;
            if(nx == 0) 
            {
                movingTo = false;
                dx = 0;
            }
            else
            {
                // ratio is the share of the remaining distance this step covers: at 14.4 units per
                // step (720 × 0.02 s) with 100 left it is 0.144, and with 10 left it is 1.44, so
                // the shooter snaps to the target and stops.
                var ratio = Math.Abs(dx / nx);
                if (ratio > 1)
                {
                    movingTo = false;
                    dx = nx;
                }
                else
                {
                    // This gives a step of |dx| with the sign of nx, so walking works in both
                    // directions.
                    dx = nx * ratio;
                }
            }

            transform.localPosition = new Vector2(
                transform.localPosition.x + dx, transform.localPosition.y + dy);

            if(!movingTo) 
            {
                // The callback runs only after the final position is written.
                moveToCallback?.Invoke();
            }
        }
    }

    public int hp, maxhp;
    public void InitHP(int hp)
    {
        maxhp = this.hp = hp;
    }
    public float hpPercent
    {
        get
        {
            if (maxhp > 0)
            {
                // For example, 30 of 120 gives 0.25, and maxhp 0 gives 0 so there is no division
                // by zero.
                return 1f * hp / maxhp;
            }
            return 0;
        }
    }

    public System.Action<Harm> onHarm;
    public void DoHarm(Harm h, BodyPart part)
    {
        h.target = this;

        if (part == BodyPart.head)
        {
            // A head hit is doubled before it is subtracted, so 15 becomes 30.
            h.value *= 2;
            h.burstHead = true;
        }

        // hp never goes below 0, so isDied becomes true and stays true.
        hp = Math.Max(0, hp - h.value);
        onHarm?.Invoke(h);
    }
    public async void Boom(bool burstHead = false)
    {
        RotateAnimation ra = null;

        if (gun != null)
        {
            // The gun is detached while keeping its world pose, mirrored to match the facing, and
            // spun. It is tweened about 480 units toward the shooter's back with a random rise of
            // 10–99, and it is destroyed after 1 s.
            gun.transform.SetParent(transform.parent, true);
            gun.transform.localScale = new Vector2(faceLeft ? -1 : 1, gun.transform.localScale.y);
            Destroy(gun.gameObject, 1);
            ra = gun.gameObject.AddComponent<RotateAnimation>();
            ra.angularVelocity = faceLeft ? -1000 : 1000;
            var y = UnityEngine.Random.Range(10, 100);
            gun.transform.DOLocalMove(gun.transform.localPosition + (faceLeft ? new Vector2(500 - 20, y) : new Vector2(-500 + 20, y)), 0.9f);
        }

        var degree = UnityEngine.Random.Range(800, 900);

        var fakeRoot = new GameObject();
        Destroy(fakeRoot, 2);
        // The body is hung from a new root 40 units above it, so the spin pivots there; destroying
        // the root after 2 s also destroys this shooter, which is its child.
        fakeRoot.transform.SetParent(transform.parent, false);
        fakeRoot.transform.localPosition = (Vector2)transform.localPosition + new Vector2(0, 40);
        transform.SetParent(fakeRoot.transform, true);

        ra = fakeRoot.AddComponent<RotateAnimation>();
        var angul = burstHead ? 1000 : 700;
        ra.angularVelocity = faceLeft ? -angul : angul;

        var rb = fakeRoot.AddComponent<Rigidbody2D>();
        var rhs = burstHead ? 2000 : 1000;
        var rbx = rhs / 6f;
        var rby = (burstHead ? 4 : 3) * 600;
        // The body is launched backward: x is 1000/6 ≈ 167, or ≈ 333 for a head burst, and y is
        // 1800, or 2400 for a head burst.
        rb.velocity = new Vector2(faceLeft ? rbx : -rbx, rby);
        rb.gravityScale = 300 / 16f * 5f;

        if (burstHead)
        {
            await Task.Delay(300);
        }
        else
        {
            await Task.Delay(200);
        }
        // Gravity drops from 93.75 to 15.625 after 200 ms, or after 300 ms for a head burst, so
        // the fall slows after the launch.
        rb.gravityScale = 50 / 16f * 5f;
    }

    public void CollisionEnter(Transform other, BodyPart part)
    {
        var obj = other.gameObject;

        if (obj.layer == 14)
        {
            //道具层
            var prop = other.GetComponent<Prop>();
            onProp?.Invoke(prop);
        }
    }
    public System.Action<Prop> onProp;

    /// <summary>
    /// This starts a hop only while walking and when no hop is already running; contacts that keep
    /// arriving during a hop do nothing.
    /// </summary>
    public void StayGround()
    {
        if (movingTo)
        {
            //正在移动
            if (moveToHeight == 0)
            {
                moveToSpeedScale = 0.32f;
                moveToHeight += Floor.stepHeight;
                moveToHeightT = 0f;

                // The hop lasts 99% of the time needed to walk 40 units at the slowed speed: 40 /
                // 230.4 × 0.99 ≈ 0.172 s.
                moveToHeightMT = 40f / (moveSpeed * moveToSpeedScale) * 0.99f;

                //求加速度开始
                float apexHeight = 80;
                float fallHeight = apexHeight - Floor.stepHeight;
                // G = 2(√apex + √fall)² / T² is chosen so that the arc peaks 80 above the start
                // and ends exactly stepHeight above it at time T.
                moveToHeightG = (2 * apexHeight + 2 * fallHeight + 4 * Mathf.Pow(apexHeight * fallHeight, 0.5f)) / Mathf.Pow(moveToHeightMT, 2);
                // The apex comes at T / (1 + √(fall/apex)), and V = G·tApex gives zero vertical
                // speed at that moment.
                var apexTime = moveToHeightMT / (1 + (Mathf.Pow(fallHeight, 0.5f) / Mathf.Pow(apexHeight, 0.5f)));
                moveToHeightV = apexTime * moveToHeightG;
            }
        }
    }
}
