/*
 * Builds one skin tile for the shop: it loads the character prefab for its icon and computes
 * progress toward the unlock rule from GameData counters. Once progress reaches 1, the skin is
 * permanently unlocked through GameData, and the tile then shows as equipped, locked or owned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopSkinGrid : EXBehaviour
{
    public Sprite bgSprite1;
    public Sprite bgSprite2;
    public Sprite bgSprite3;
    public Image bgImage;
    public Text titleText;
    public Image iconImage;
    public Image progressImage;
    public Text progressText;

    public int skinId;
    public UnlockType unlockType;
    public int unlockNum;

    public Character character;
    public bool locked
    {
        get { return GameData.GetSkinLocked(skinId); }
        set { GameData.SetSkinLocked(skinId, value); }
    }
    public float progress;
    public Action<ShopSkinGrid> onClick;

    public override void EXStart()
    {
        base.EXStart();
        character = PrefabManager.Load("Character_" + skinId).GetComponent<Character>();
        iconImage.sprite = character.skinSprite;

        iconImage.SetNativeSize();
        switch (unlockType)
        {
            case UnlockType.最高得分:
                if (unlockNum > 0)
                {
                    // For example, maxScore 1500 with unlockNum 2000 gives 0.75; if unlockNum is
                    // 0, progress keeps its field value, which is 0 unless it was set elsewhere.
                    progress = 1f * GameData.maxScore / unlockNum;
                }
                progressText.text = GameData.maxScore+"/"+unlockNum;
                break;
            case UnlockType.枪的数量:
                if (unlockNum > 0)
                {
                    progress = 1f * GameData.gunsCount / unlockNum;
                }
                progressText.text = GameData.gunsCount + "/" + unlockNum;
                break;
            case UnlockType.通缉令完成:
                // For this type progress is never computed, so the bar stays at its field value
                // and the text always reads 0.
                progressText.text = 0 + "/" + unlockNum;
                break;
            case UnlockType.每日登陆:
                if (unlockNum > 0)
                {
                    progress = 1f * GameData.dailyLoginCount / unlockNum;
                }
                progressText.text = GameData.dailyLoginCount + "/" + unlockNum;
                break;
            case UnlockType.金币累计:
                if (unlockNum > 0)
                {
                    progress = 1f * GameData.totalCoin / unlockNum;
                }
                progressText.text = GameData.totalCoin + "/" + unlockNum;
                break;
            default:
                break;
        }

        // Reaching the target clamps the bar to full and saves the unlock, so the state choice
        // below already sees the skin as unlocked.
        if (progress >= 1f)
        {
            progress = 1f;
            locked = false;
        }
        progressImage.fillAmount = progress;

        if (GameData.characterSkinId == skinId)
        {
            ChangeState(2);
        }
        else
        {
            ChangeState(locked ? 0 : 1);
        }
    }
    public void OnClick()
    {
        onClick?.Invoke(this);
    }

    public void ChangeState(int n)
    {
        switch (n)
        {
            case 0:
                // The locked title is the enum member's name for unlockType.
                titleText.text = string.Empty + unlockType;
                iconImage.color = Color.black;
                bgImage.sprite = bgSprite1;
                iconImage.transform.localScale = Vector2.one * 0.7f;
                // Only the locked state shows the progress bar's parent; states 1 and 2 hide it.
                progressImage.transform.parent.gameObject.SetActive(true);
                break;
            case 1:
                titleText.text = "已拥有";
                iconImage.color = Color.white;
                bgImage.sprite = bgSprite2;
                iconImage.transform.localScale = Vector2.one * 0.9f;
                iconImage.transform.localPosition = Vector2.down * 20;
                progressImage.transform.parent.gameObject.SetActive(false);
                break;
            case 2:
                titleText.text = "已拥有";
                iconImage.color = Color.white;
                bgImage.sprite = bgSprite3;
                iconImage.transform.localScale = Vector2.one * 0.9f;
                iconImage.transform.localPosition = Vector2.down * 20;
                progressImage.transform.parent.gameObject.SetActive(false);
                break;
        }
    }


    public static ShopSkinGrid Create()
    {
        var grid = PrefabManager.New("ShopSkinGrid").GetComponent<ShopSkinGrid>();
        return grid;
    }
}
