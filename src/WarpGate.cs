/*
 * Animates a warp gate image. EXAwake records the latest instance in a static field, and Create
 * spawns the prefab and returns that field. Show mirrors the gate for a left or right direction,
 * fills it in over 0.2s, then pulses its alpha between 0.6 and 1 in 0.3s steps forever.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WarpGate : EXBehaviour
{
    public static WarpGate instance;
    public Image gateImage;
    public override void EXAwake()
    {
        base.EXAwake();
        instance = this;
    }

    public void Show(Vector2 dir)
    {
        // Only exact left or right flips the image; any other direction keeps the current scale.
        if(dir == Vector2.left)
        {
            gateImage.transform.localScale = new Vector2(1, 1);
        }
        if(dir == Vector2.right)
        {
            gateImage.transform.localScale = new Vector2(-1, 1);
        }
        // Kills tweens targeting the image, including an earlier pulse tagged by SetTarget, so
        // repeated calls do not stack loops.
        gateImage.DOKill();
        gateImage.DOFillAmount(1, 0.2f).OnComplete(() =>
        {
            // SetLink ends the pulse when the gate object is destroyed.
            DOTween.Sequence().Append(
            gateImage.DOFade(0.6f, 0.3f)).Append(
            gateImage.DOFade(1, 0.3f)).SetLoops(-1).SetTarget(gateImage).SetLink(gameObject);
        });
    }
    public static WarpGate Create()
    {

        PrefabManager.New("WarpGate");
        // Returns whatever instance holds once New returns, expected to be the gate just spawned.
        return instance;
    }

}
