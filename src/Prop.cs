using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coin, life or gun to pick up; its layer-14 collider hands it to the shooter that touches it.
/// </summary>
public class Prop : EXBehaviour
{
    public PropType type;
    public int count = 1;
    public int gunId;
    public Image image;

    /// <summary>
    /// Shows gun id's sprite; picking this prop up unlocks that gun.
    /// </summary>
    public void ShowGun(int id)
    {
        gunId = id;
        image.sprite = PrefabManager.Load("gun_" + id).GetComponent<Gun>().sprite;
        image.SetNativeSize();
    }

    public static Prop Create(PropType type)
    {
        var item = PrefabManager.New("Prop_" + type).GetComponent<Prop>();
        return item;
    }
}
