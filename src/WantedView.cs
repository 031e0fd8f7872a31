/*
 * Lists wanted entries in grid cells. On start it fills the grids and plays a page-turn sound. The
 * reward button is enabled only when every shown entry is killed. Claiming the reward opens the
 * lottery view, and when that view is removed the wanted data is reset, the grids are redrawn, and
 * any open game view is told to show the wanted notice.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WantedView : View<WantedView>
{
    public WantedGrid[] wantedGrids;
    public Button rewardButton;
    public override void EXStart()
    {
        base.EXStart();
        RefreshShow();
        SoundManager.Play("音乐/翻纸音效.mp3", 1);
    }

    private void RefreshShow()
    {
        List<WantedData> wantedDatas = GameData.wanteds;
        bool killed = true;
        // Grid i shows GameData.wanteds[i], so the list needs at least as many entries as there
        // are grids. killed starts true and any living entry clears it, so with zero grids the
        // button stays enabled.
        for (int i = 0; i < wantedGrids.Length; i++)
        {
            if (!wantedDatas[i].killed)
            {
                killed = false;
            }
            wantedGrids[i].wantedData = wantedDatas[i];
            wantedGrids[i].Refresh();

        }
        rewardButton.interactable = killed;
    }

    public void GetReward()
    {
        //获取奖励应该打开随机奖励转盘页面
        ViewRoot.Main.OpenView(RandomLotteryView.Info);
        // Assigning with = replaces any earlier onRemove handler on the lottery view current at
        // this moment.
        RandomLotteryView.Current.onRemove = () =>
        {
            GameData.ResetWanted();
            RefreshShow();
            // When no game view is open, the data reset and redraw above still happen.
            if(View<GameView>.Current == null)
            {
                return;
            }
            View<GameView>.Current.ShowWanted();
        };
        
    }
}
