/*
 * Plays a death fling. Set applies the body scale and the skin sprite at native size. Run
 * reparents this object under a temporary object placed 40 units higher and gives that object a
 * spin and a Rigidbody2D velocity. It then lowers the gravity after 300 ms.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;
using DG.Tweening;

public class DeathSub : EXBehaviour
{
    public Transform bodyContent;
    public Image skinImage;

    public void Set(Vector3 scale, Sprite skin)
    {
        bodyContent.localScale = scale;
        skinImage.sprite = skin;
        skinImage.SetNativeSize();
    }


    public async void Run(Vector2 dir)
    {
        var dummy = new GameObject();
        // The temporary parent is destroyed after 5 seconds, and with it this object as its child.
        Destroy(dummy, 5);
        dummy.transform.SetParent(transform.parent, false);
        dummy.transform.localPosition = (Vector2)transform.localPosition + new Vector2(0, 40);
        // Keeping the world position means nothing jumps visibly; from here on, the physics moves
        // the parent.
        transform.SetParent(dummy.transform, true);

        var rotater = dummy.AddComponent<RotateAnimation>();
        float deltaRotate = 1000;
        var rigidbody = dummy.AddComponent<Rigidbody2D>();
        float deltaX = 10000f/30f;
        float deltaY = 80f*30f;
        // Only exactly left or right gets a velocity and a spin; any other dir just falls.
        if (dir == Vector2.left)
        {
            rotater.angularVelocity = deltaRotate;
            rigidbody.velocity = new Vector2(-deltaX, deltaY);
        }
        if (dir == Vector2.right)
        {
            rotater.angularVelocity = -deltaRotate;
            rigidbody.velocity = new Vector2(deltaX, deltaY);
        }
        rigidbody.gravityScale = 32 * 30;
        await Task.Delay(300);
        // Heavy gravity during the first 300 ms makes a sharp arc, and the lighter value then
        // slows the fall.
        rigidbody.gravityScale = 32 * 8;
    }

    public static DeathSub Create()
    {
        var deathsub = PrefabManager.New("DeathSub").GetComponent<DeathSub>();
        return deathsub;
    }
}
