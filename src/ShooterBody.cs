/*
 * Passes 2D contacts on one child collider of a shooter to its Shooter, tagged with this part's
 * BodyPart. While the body part touches layer 11, it also calls StayGround. The shooter field has
 * to be set by Shooter.RegisterBody before any contact happens.
 */
using UnityEngine;

public class ShooterBody : EXBehaviour
{
    public BodyPart bodyPart;
    public Shooter shooter;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        shooter.CollisionEnter(collision.transform, bodyPart);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        shooter.CollisionEnter(collision.transform, bodyPart);

        // On entry this calls StayGround at once, so the hop can start on the first frame of
        // contact and not only on later stay frames.
        if (bodyPart == BodyPart.body && collision.gameObject.layer == 11)
        {
            shooter.StayGround();
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (bodyPart == BodyPart.body && collision.gameObject.layer == 11)
        {
            shooter.StayGround();
        }
    }
}
