/*
 * Pulses a CanvasGroup forever: from Start, it fades to fade over time1, then back to the starting
 * alpha over time2, and loops endlessly.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FadeAnimation : MonoBehaviour
{
    public CanvasGroup cg;

    public float fade;

    public float time1;
    public float time2;

    // Start is called before the first frame update
    public void Start()
    {
        // The alpha at Start becomes the return target of each loop.
        var originAlpha = cg.alpha;
        DOTween.Sequence().
            Append(cg.DOFade(fade, time1)).
            Append(cg.DOFade(originAlpha, time2)).SetLoops(-1);
    }

}
