/*
 * Spawns a gray puff that grows, drifts along a direction and fades over about half a second. It
 * then destroys its own object 0.2 s after the tweens end.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GunSmokeEffect : MonoBehaviour
{
    public Image image;

    public void Show(Vector2 dir)
    {
        var life = UnityEngine.Random.Range(0.5f, 0.6f);
        image.color = new Color32(64, 64, 64, (byte)UnityEngine.Random.Range(64, 128));
        image.transform.localScale = Vector2.one * UnityEngine.Random.Range(0.1f, 0.5f);
        image.transform.DOScale(UnityEngine.Random.Range(0.7f, 0.9f), life);
        // The drift is 40–59 units from the current position along dir, and dir is not normalized,
        // so its length also scales the drift.
        image.transform.DOLocalMove((Vector2)transform.localPosition + dir * UnityEngine.Random.Range(40, 60), life);
        image.DOFade(0, life);
        Destroy(gameObject, life + 0.2f);
    }

    public static GunSmokeEffect Create()
    {
        var item = PrefabManager.New("GunSmokeEffect").GetComponent<GunSmokeEffect>();
        return item;
    }
}
