/*
 * Shows one gun in the shop grid and forwards clicks through onClick. On start it reads the name
 * and icon from the loaded gun prefab, then picks a display state: the equipped gun, a locked gun
 * or an unlocked gun. Whether a gun is locked is read and written through GameData.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGunGrid : EXBehaviour
{
    public Sprite bgSprite1;
    public Sprite bgSprite2;
    public Sprite bgSprite3;
    public Image bgImage;
    public Text nameText;
    public Image iconImage;
    public Text infoText;

    public int gunId;
    public Gun gun;
    public bool locked
    {
        get { return GameData.GetGunLocked(gunId); }
        set { GameData.SetGunLocked(gunId, value); }
    }
    public System.Action<ShopGunGrid> onClick;

    public override void EXStart()
    {
        base.EXStart();
        // Load is used instead of New, so the prefab is only read for its data and nothing is
        // spawned.
        gun = PrefabManager.Load("gun_" + gunId).GetComponent<Gun>();
        nameText.text = gun.gunName;
        iconImage.sprite = gun.sprite;
        iconImage.SetNativeSize();
        iconImage.transform.localScale = Vector2.one * 0.5f;
        if (GameData.characterGunId == gunId)
        {
            ChangeState(2);
        }
        else
        {
            ChangeState(locked ? 0 : 1);
        }
    }
    /// <summary>
    /// State 0 shows a black silhouette, state 1 shows the full icon, and state 2 hides the icon
    /// behind the ammo and power text. Any other value changes nothing.
    /// </summary>
    public void ChangeState(int n)
    {
        switch (n)
        {
            case 0:
                iconImage.color = Color.black;
                bgImage.sprite = bgSprite1;
                infoText.text = string.Empty;
                break;
            case 1:
                iconImage.color = Color.white;
                bgImage.sprite = bgSprite2;
                infoText.text = string.Empty;
                break;
            case 2:
                iconImage.color = Color.clear;
                bgImage.sprite = bgSprite3;
                infoText.text = "子弹：" + gun.ammo + "\n伤害：" + gun.power;
                break;
        }
    }
    public void OnClick()
    {
        onClick?.Invoke(this);
    }

    public static ShopGunGrid Create()
    {
        var grid = PrefabManager.New("ShopGunGrid").GetComponent<ShopGunGrid>();
        return grid;
    }
}
