/*
 * Shows a floating damage number that keeps adding up while one tag is current. Create returns the
 * current tag if there is one, and Run adds to its total and pops its scale. Next releases the tag
 * so it fades out and is destroyed, and the next Create then builds a fresh one.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HPTag : EXBehaviour
{
    private static HPTag instance = null;

    public Text numText;

    private int curNum = 0;

    public CanvasGroup cg;

    private Vector2 fadeDir = Vector2.zero;
    public void Run(int num, Color col, Vector2 dir)
    {
        fadeDir = dir;
        curNum += num;
        // Only positive totals get a '+', because negative ones already print their minus sign.
        numText.text = (curNum > 0 ? "+" : string.Empty) + curNum;
        this.numText.color = col;
        transform.DOKill();
        DOTween.Sequence().Append(transform.DOScale(1.5f, 0.05f)).Append(transform.DOScale(1.2f, 0.05f));
    }

    public override void EXAwake()
    {
        base.EXAwake();
        instance = this;
    }

    public static void Next()
    {
        if (instance != null)
        {
            var item = instance;
            var dir = item.fadeDir;
            // Cleared before the fade starts, so Create no longer hands out a tag that is dying.
            HPTag.instance = null;
            DOTween.Sequence().Append(item.cg.DOFade(0, 0.7f)).Join(item.transform.DOLocalMove((Vector2)item.transform.localPosition + dir.normalized * 100, 0.7f)).SetDelay(0.3f).OnComplete(() =>
            {
                Destroy(item.gameObject);
            });
        }
    }

    public static HPTag Create()
    {
        HPTag item = null;
        if (instance != null)
        {
            item = instance;
        }
        else
        {
            item = PrefabManager.New("HPTag").GetComponent<HPTag>();
        }
        return item;
    }
}
