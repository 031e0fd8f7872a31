/*
 * Pages a horizontal shop strip one child at a time, by button or by drag, and highlights the
 * matching dot. The moving flag ignores page requests until the current tween finishes.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopScroll : EXBehaviour, IDragHandler
{
    public Transform pageContent;
    public Transform dotContent;

    public int pid;
    public Action<int> onChange;
    bool moving;
    public override void EXStart()
    {
        base.EXStart();
    }

    public void ToPage(int id, float s = 2000)
    {
        if (moving)
            return;
        moving = true;
        // The target is clamped, so paging past either end goes back to the edge page, and
        // onChange, the dots and the sound still fire.
        pid = Mathf.Clamp(id, 0, pageContent.childCount - 1);
        pageContent.DOKill();
        var px = -pageContent.GetChild(pid).localPosition.x;
        // The duration is distance ÷ speed, so 600 units at 2000 takes 0.3 s; anything under 0.01
        // s (about 20 units) snaps at once and clears moving.
        var t = Math.Abs(px - pageContent.localPosition.x) / s;
        if (t < 0.01)
        {
            pageContent.localPosition = new Vector2(px, pageContent.localPosition.y);
            moving = false;
        }
        else
        {
            pageContent.DOLocalMoveX(px, t).OnComplete(() =>
            {
                moving = false;
            });
        }
        onChange?.Invoke(pid);
        for (int i = 0; i < dotContent.childCount; i++)
        {
            var d = dotContent.GetChild(i).GetComponent<Image>();
            if (pid != i)
                d.color = Color.black;
            else
                d.color = new Color32(255, 208, 0, 255);
        }
        SoundManager.Play("音乐/翻页音效.mp3", 1);
    }
    public void LastPage()
    {
        ToPage(pid - 1, 2000);
    }
    public void NextPage()
    {
        ToPage(pid + 1, 2000);
    }
    public void OnDrag(PointerEventData eventData)
    {
        var dx = eventData.delta.x;
        // This checks the movement in each drag event and not the total drag, so only quick
        // strokes page. A rightward drag (positive) goes back a page.
        if (Math.Abs(dx) > 20)
        {
            ToPage(pid + (dx > 0 ? -1 : 1), 2000);
        }
    }
}
