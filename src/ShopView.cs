/// <summary>
/// The shop: a click on an owned gun equips it, a click on an owned skin is worn from the next
/// level start; a click on a locked grid does nothing.
/// </summary>
public class ShopView : View<ShopView>
{
    ShopGunGrid[] gunGrids;
    ShopSkinGrid[] skinGrids;

    public override void EXStart()
    {
        base.EXStart();
        gunGrids = GetComponentsInChildren<ShopGunGrid>(true);
        skinGrids = GetComponentsInChildren<ShopSkinGrid>(true);
        foreach (var grid in gunGrids)
        {
            grid.onClick = OnGunClick;
        }
        foreach (var grid in skinGrids)
        {
            grid.onClick = OnSkinClick;
        }
    }

    void OnGunClick(ShopGunGrid grid)
    {
        if (grid.locked)
        {
            return;
        }
        GameControl.instance.character.ChangeGun(grid.gunId);
        // Each grid's Start shows its state again: equipped, owned or locked.
        foreach (var item in gunGrids)
        {
            item.EXStart();
        }
    }

    void OnSkinClick(ShopSkinGrid grid)
    {
        if (grid.locked)
        {
            return;
        }
        GameData.characterSkinId = grid.skinId;
        foreach (var item in skinGrids)
        {
            item.EXStart();
        }
    }
}
