using UnityEngine;

/// <summary>
/// An enemy or a boss on the stairs; it equips gun gunId on its shooter at start.
/// </summary>
public class Monster : EXBehaviour
{
    public Shooter shooter;
    public bool isBoss;
    public int bossId;
    public int gunId;
    public Sprite skinSprite;

    public override void EXStart()
    {
        base.EXStart();
        shooter.ChangeGun(gunId);
    }
}
