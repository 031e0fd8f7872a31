using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One wanted boss in the wanted view: its name, its icon and its kill tag.
/// </summary>
public class WantedGrid : EXBehaviour
{
    public WantedData wantedData;
    public Text nameText;
    public Image iconImage;
    public GameObject killTag;

    public void Refresh()
    {
        nameText.text = wantedData.name;
        Monster m = PrefabManager.Load("Boss_" + wantedData.bossId).GetComponent<Monster>();
        iconImage.sprite = m.skinSprite;
        iconImage.SetNativeSize();
        killTag.SetActive(wantedData.killed);
    }
}
