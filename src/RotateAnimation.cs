using UnityEngine;

/// <summary>
/// Turns its transform about z at angularVelocity degrees per second.
/// </summary>
public class RotateAnimation : EXBehaviour
{
    public float angularVelocity;

    public override void EXUpdate()
    {
        base.EXUpdate();
        var euler = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(euler.x, euler.y, euler.z + angularVelocity * Time.deltaTime);
    }
}
