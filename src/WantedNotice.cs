/*
 * Shows one wanted boss on a notice. Refresh picks the boss from GameData.wanteds, toggles the
 * kill tag, and loads the boss sprite from its prefab. Clicking opens the wanted view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public  class WantedNotice : EXBehaviour
{
    public Image iconImage;
    public Text nametext;
    public GameObject killTag;

    /// <summary>
    /// Only the base start runs here; Refresh is not called from this class.
    /// </summary>
    public override void EXStart()
    {
        base.EXStart();
    }

    public void Refresh()
    {
        List<WantedData> noKilledWanteds = new List<WantedData>();
        List<WantedData> wanteds = GameData.wanteds;
        //刷新显示时，优先抽取没有被杀掉的boss

        for (int i = 0; i < 5; i++)
        {
            // Only the first five entries are checked, so the list must hold at least five. For
            // example, if entries 1 and 3 are alive, one of those two is picked.
            if (!wanteds[i].killed)
            {
                noKilledWanteds.Add(wanteds[i]);
            }
        }
        WantedData showWanted = null;
        
        if (noKilledWanteds.Count > 0)
        {
            // Range with integers excludes the max, so the index runs from 0 to Count - 1.
            showWanted = noKilledWanteds[UnityEngine.Random.Range(0, noKilledWanteds.Count)];
            killTag.SetActive(false);
        }
        else
        {
            // When all five are killed, the pick is drawn from the whole list, not just the first
            // five.
            showWanted = wanteds[UnityEngine.Random.Range(0, wanteds.Count)];
            killTag.SetActive(true);
        }
        nametext.text = showWanted.name;
        // For example, bossId 7 loads "Boss_7", which must carry a Monster component.
        Monster m = PrefabManager.Load("Boss_" + showWanted.bossId).GetComponent<Monster>();
        iconImage.sprite = m.skinSprite;
        // Resizes the image to the sprite's own pixel size.
        iconImage.SetNativeSize();
    }

    public void OnClick()
    {
        //获取通缉令
        ViewRoot.Main.OpenView(WantedView.Info);

    }
}
