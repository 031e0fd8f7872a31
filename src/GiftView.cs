/*
 * Lets the player redeem a gift code typed into editBox. A nine-character code with "CJYX" in
 * positions two to five and a number from 1 to 5000 in the last four unlocks gun 1, 13 or 20 when
 * it starts with A, B or C. The window pops in with an OutBack scale on start.
 */
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GiftView : View<GiftView>
{
    public Transform window;
    public InputField editBox;

    public override void EXStart()
    {
        base.EXStart();
        window.localScale = Vector2.zero;
        window.DOScale(Vector2.one, 0.3f).SetEase(Ease.OutBack);
    }

    public void Get()
    {
        bool legal = true;
        string s = editBox.text;
        if (s != null && s.Length == 9)
        {
            //控制类型
            if (s.Substring(1, 4) == "CJYX")
            {
                //数字
                string c = @"/^[0 - 9] +.?[0 - 9] *$/";
                foreach (char i in s.Substring(5, 4))
                {
                    if (Regex.Match(i + string.Empty, c).Value == null)
                    {
                        legal = false;
                    }
                }
            }
            else
            {
                legal = false;
            }
        }
        else
        {
            legal = false;
        }
        if (legal)
        {
            int idNum;
            // E.g. "ACJYX0042" passes: the tail parses to 42, within range, and "A" unlocks gun 1;
            // any other first letter does nothing and the window stays open.
            if (int.TryParse(s.Substring(5, 4), out idNum) && idNum >= 1 && idNum <= 5000)
            {
                //（解锁）提供法则：ABC第一名为1，第十三名为13，第二十名为20，其他随机
                switch (s.Substring(0, 1))
                {
                    //A为第一名武器
                    case "A":
                        Unlock(1);
                        break;
                    //B为第十三名武器
                    case "B":
                        Unlock(13);
                        break;
                    //C为第二十名武器
                    case "C":
                        Unlock(20);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Marks gun c unlocked and the gift as used, closes this view, then equips gun c on the
    /// player's character.
    /// </summary>
    public void Unlock(int c)
    {
        GameData.SetGunLocked(c, false);
        GameData.gift = true;
        Close();
        GameControl.instance.character.ChangeGun(c, false);
    }

    public void Close()
    {
        ViewRoot.Main.ReturnLastView(1);
    }
}
