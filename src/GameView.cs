/*
 * Drives the in-game HUD: a header that switches between level progress, boss health and a boss
 * warning, plus life icons, coin count, padded score, and headshot and wanted pop-ups. EXAwake
 * publishes the static instance. EXStart starts GameControl, then shows zero progress and the coin
 * total, so GameControl.instance must already exist. The level and boss views share one progress
 * bar and fill image, and each toggles levelShow and bossShow to pick the visible header. Pop-ups
 * kill their own running tweens before restarting, and the boss warning uses a counter so only the
 * latest call finishes.
 */
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameView : View<GameView>
{
    public static GameView instance;

    public CanvasGroup bossShow;
    public GameObject levelShow;
    public Text levelNum;

    public GameObject progressBar;
    public Text progressBarName;
    public Image progressImage;
    public Text coinNumText;
    public Text scoreText;

    public GameObject[] lifeIcons;

    // 爆头
    public CanvasGroup burstHeadCG;
    public Text burstHeadNumText;
    public Image wantedTag;
    public WantedNotice wantedNotice;

    // boss
    public Image bossIcon;
    public Image warningInfo;
    /// <summary>
    /// Raised by each ShowBossWarning call; a call that finishes waiting and finds a different
    /// value drops its second stage.
    /// </summary>
    private int bossWarningCount;

    public override void EXAwake()
    {
        base.EXAwake();

        instance = this;
    }

    public override void EXStart()
    {
        base.EXStart();

        GameControl.instance.DoControl();
        ShowLevelProgress(0);
        ShowCoinNum();
    }

    public void ShowLevelProgress(float p)
    {
        // Out-of-range values are clamped, so 1.3 fills the bar fully and -0.2 empties it; the
        // fill then tweens there over 0.2 seconds.
        p = Mathf.Clamp01(p);
        levelShow.SetActive(true);
        bossShow.gameObject.SetActive(false);
        progressBar.SetActive(true);
        levelNum.text = "Level " + GameControl.instance.levelId;
        progressBarName.text = string.Empty;
        progressImage.DOFillAmount(p, 0.2f);
    }
    public void ShowBossLife(float p, string name)
    {
        p = Mathf.Clamp01(p);
        levelShow.SetActive(false);
        bossShow.gameObject.SetActive(true);
        progressBar.SetActive(true);
        progressBarName.text = name;
        progressImage.DOFillAmount(p, 0.2f);
    }
    public async Task ShowBossWarning()
    {
        levelShow.SetActive(false);
        bossShow.gameObject.SetActive(true);
        progressBar.SetActive(false);
        // The bar is hidden and emptied so a later ShowBossLife tweens up from zero.
        progressImage.fillAmount = 0;

        // Stops any earlier warning's fades, moves and scales so the start pose below is not
        // overwritten mid-animation.
        bossShow.DOKill(false);
        bossIcon.transform.DOKill(false);
        warningInfo.DOKill(false);
        warningInfo.transform.DOKill(false);

        bossIcon.transform.localPosition = new Vector2(0, 521);
        bossIcon.transform.localScale = new Vector2(1.35f, 1.35f);
        warningInfo.transform.localScale = new Vector2(0.72f, 0.72f);
        warningInfo.color = Color.white;

        bossShow.alpha = 0;
        bossShow.DOFade(1, 0.7f);
        // Waits about as long as the 0.7 second fade, so the icon moves only once the header is
        // visible; a warning shown again meanwhile takes over.
        int warningId = ++bossWarningCount;
        await Task.Delay(700);
        if (warningId != bossWarningCount)
        {
            return;
        }

        // 信息标记弹出
        bossIcon.transform.DOLocalMove(new Vector2(0, 589), 0.3f);
        bossIcon.transform.DOScale(0.64f, 0.3f);

        // 出现后消失
        warningInfo.transform.DOScale(1f, 0.3f);
        warningInfo.DOFade(0, 0.3f);
    }

    public void ShowSelfLife(int num)
    {
        for (int i = 0; i < lifeIcons.Length; i++)
        {
            // Shows the first num icons, e.g. num 2 of 3 leaves icons 0 and 1 on; zero or less
            // hides them all.
            lifeIcons[i].SetActive(i < num);
        }
    }

    public void ShowCoinNum()
    {
        coinNumText.text = string.Empty + GameData.coin;
    }

    public Vector2 NextLifePos()
    {
        for (int i = 0; i < lifeIcons.Length; i++)
        {
            if (lifeIcons[i].activeSelf == false)
            {
                // @此处位置计算较为复杂，如果lifeIcons的所属面板发生变化，则需修改此处
                return (lifeIcons[i].transform.position - transform.position) + new Vector3(21.5f + 48 * i, 0f);
            }
        }
        // Every icon is active, so there is no free slot and zero is returned.
        return Vector2.zero;
    }

    public void ShowScore(int num)
    {
        string str = string.Empty + num;
        // Left-pads with zeros to five characters, e.g. 42 becomes "00042"; longer numbers stay as
        // they are.
        while (str.Length < 5)
        {
            str = "0" + str;
        }
        scoreText.text = str;
    }

    public void ShowBurstHead(int num)
    {
        burstHeadNumText.text = "x" + num;

        // Kills the running fade and pop so a repeated headshot restarts from the small scale.
        burstHeadCG.DOKill(false);
        burstHeadCG.transform.localScale = new Vector2(0.7f, 0.7f);
        burstHeadCG.DOFade(1f, 0.05f);
        // The second scale step targets the size already reached, so it only holds: fade in 0.05
        // s, pop 0.1 s, hold 0.3 s, then fade out 0.5 s. SetTarget ties the sequence to the group
        // so the DOKill above cancels it.
        DOTween.Sequence()
            .Append(burstHeadCG.transform.DOScale(Vector2.one, 0.1f))
            .Append(burstHeadCG.transform.DOScale(Vector2.one, 0.3f))
            .OnComplete(() =>
            {
                burstHeadCG.DOFade(0, 0.5f);
            }).SetTarget(burstHeadCG);
    }

    public void ShowWanted()
    {
        if (wantedNotice != null)
        {
            wantedNotice.Refresh();
        }
    }

    public void ShowWantedTag()
    {
        // Same pop-up timing as the headshot badge; killing the image's tweens first lets a repeat
        // restart from 0.7 scale.
        wantedTag.DOKill(false);
        wantedTag.transform.localScale = new Vector2(0.7f, 0.7f);
        wantedTag.DOFade(1f, 0.05f);
        DOTween.Sequence()
            .Append(wantedTag.transform.DOScale(Vector2.one, 0.1f))
            .Append(wantedTag.transform.DOScale(Vector2.one, 0.3f))
            .OnComplete(() =>
            {
                wantedTag.DOFade(0, 0.5f);
            }).SetTarget(wantedTag);
    }
}
