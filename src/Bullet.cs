using System;
using UnityEngine;

/// <summary>
/// Flies along its velocity; each fixed step it checks the segment it crossed for a shooter's body
/// (a hit) or a floor (a miss).
/// </summary>
public class Bullet : EXBehaviour
{
    public float speed = 3000;
    public float range = 2000;
    public Vector2 velocity;
    public Action<bool> onResult;

    private Harm harm;
    private float flown = 0;

    public void Shoot(Harm harm, Vector2 dir)
    {
        this.harm = harm;
        velocity = dir.normalized * speed;
    }

    public override void EXFixedUpdate()
    {
        base.EXFixedUpdate();
        if (harm == null)
        {
            return;
        }
        Vector2 from = transform.position;
        Vector2 to = from + velocity * Time.fixedDeltaTime;
        foreach (var hit in Physics2D.LinecastAll(from, to))
        {
            var body = hit.collider.GetComponent<ShooterBody>();
            if (body != null && body.shooter != null && body.shooter != harm.source && !body.shooter.isDied)
            {
                harm.pos = hit.point;
                body.shooter.DoHarm(harm, body.bodyPart);
                var effect = BulletHitEffect.Create(body.shooter.color);
                effect.transform.SetParent(transform.parent, false);
                effect.transform.position = hit.point;
                effect.DoEffect();
                Finish(false);
                return;
            }
            if (hit.collider.gameObject.layer == 11)
            {
                Finish(true);
                return;
            }
        }
        transform.position = to;
        flown += (to - from).magnitude;
        if (flown > range)
        {
            Finish(true);
        }
    }

    private void Finish(bool miss)
    {
        harm = null;
        onResult?.Invoke(miss);
        Destroy(gameObject);
    }

    public static Bullet Create()
    {
        var item = PrefabManager.New("Bullet").GetComponent<Bullet>();
        return item;
    }
}
