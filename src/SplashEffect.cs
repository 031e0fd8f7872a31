using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen flash: set to a colour, then fading to clear.
/// </summary>
public class SplashEffect : EXBehaviour
{
    public static SplashEffect instance;
    public Image image;

    public override void EXAwake()
    {
        base.EXAwake();
        instance = this;
    }

    public void DoSplash(float t, Color color)
    {
        image.DOKill();
        image.color = color;
        image.DOFade(0, t);
    }
}
