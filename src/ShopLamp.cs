using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopLamp : EXBehaviour
{
    public Image lightImage;

    public void TurnOn()
    {
        lightImage.DOKill();
        // Fades in, then breathes between 0.6 and 1 forever; DOKill in TurnOff stops the fade or the
        // breathing, whichever is running.
        lightImage.DOFade(1, 0.3f).OnComplete(() =>
        {
            DOTween.Sequence()
                .Append(lightImage.DOFade(0.6f, 0.4f))
                .Append(lightImage.DOFade(1, 0.4f))
                .SetLoops(-1).SetTarget(lightImage);
        });
    }
    public void TurnOff()
    {
        lightImage.DOKill();
        lightImage.DOFade(0, 0.05f);
    }

    public static ShopLamp Create()
    {
        var lamp = PrefabManager.New("ShopLamp").GetComponent<ShopLamp>();
        return lamp;
    }
}
