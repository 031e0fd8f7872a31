/*
 * Grants the wanted reward as soon as the view starts: one gun drawn at random from the
 * still-locked gun ids is unlocked and its name shown. With no gun locked, coinReward coins are
 * added, which also raises totalCoin, and the game view's coin count is redrawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The wanted reward: one random locked gun, or coins when no gun is locked.
/// </summary>
public class RandomLotteryView : View<RandomLotteryView>
{
    public Text rewardText;
    public int coinReward = 100;

    public override void EXStart()
    {
        base.EXStart();
        var locked = new List<int>();
        for (int i = 0, total = GameData.gunTotal; i < total; i++)
        {
            if (GameData.GetGunLocked(i))
            {
                locked.Add(i);
            }
        }
        if (locked.Count > 0)
        {
            // Range with ints excludes its top, so three locked ids give an index of 0, 1 or 2.
            int id = locked[Random.Range(0, locked.Count)];
            GameData.SetGunLocked(id, false);
            rewardText.text = PrefabManager.Load("gun_" + id).GetComponent<Gun>().gunName;
        }
        else
        {
            GameData.coin += coinReward;
            rewardText.text = "+" + coinReward;
            if (GameView.instance != null)
            {
                GameView.instance.ShowCoinNum();
            }
        }
    }

    public void Close()
    {
        // Removes the topmost view in ViewRoot, running its onRemove first.
        ViewRoot.Main.ReturnLastView(1);
    }
}
