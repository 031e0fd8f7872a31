using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A drop of blood thrown under gravity, removed after about a second unless it stays.
/// </summary>
public class BloodBead : EXBehaviour
{
    public Image image;
    public Rigidbody2D body;

    public void Shot(Vector2 velocity)
    {
        body.velocity = velocity;
    }

    public static BloodBead Create(Color color, bool stay)
    {
        var item = PrefabManager.New("BloodBead").GetComponent<BloodBead>();
        item.image.color = color;
        if (!stay)
        {
            Destroy(item.gameObject, 1);
        }
        return item;
    }
}
