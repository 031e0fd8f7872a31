/*
 * Shows a hit flash tinted by Create, which fades from 0.7 alpha to clear while growing to 1.8
 * times its starting scale over 0.3 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BulletHitEffect : MonoBehaviour
{
    public Image image;

    void Awake()
    {
    }

    public void DoEffect(float scale = 1)
    {
        // Only alpha is reset, so the tint set in Create is kept.
        image.color = new Color(image.color.r, image.color.g, image.color.b, 0.7f);
        transform.localScale = Vector2.one * scale;
        image.DOFade(0, 0.3f);
        transform.DOScale(1.8f * scale, 0.3f);
        // The object is destroyed at 0.35 seconds, just after both 0.3-second tweens finish.
        Destroy(gameObject, 0.35f);
    }

    public void unuse()
    {
        this.DOKill();
        image.DOKill();
        transform.localPosition = Vector2.zero;
    }

    public void reuse()
    {
    }

    public static BulletHitEffect Create(Color c)
    {
        var b = PrefabManager.New("BulletHitEffect").GetComponent<BulletHitEffect>();
        b.image.color = c;
        return b;
    }
}
