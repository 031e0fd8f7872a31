/*
 * Drives an ad icon that starts invisible and unclickable while it pulses in scale. A coroutine
 * polls every half second until the ad SDK reports an icon ready and the ad location open, then
 * sets the sprite, fires the show event and reveals the icon. Close destroys the object and
 * OnClick asks the SDK to open the icon's link.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using BelviNia.TJAndroid.TJMiniAd;
using DG.Tweening;
using BelviNia.TJAndroid.Ads;
public class TJADICON : MonoBehaviour
{
    public Image icon;
    CanvasGroup CG;
    void Start()
    {
        // A new CanvasGroup is added, and alpha 0 with blocksRaycasts false hides the icon and
        // stops it from receiving clicks until it is shown.
        CG = gameObject.AddComponent<CanvasGroup>();
        CG.alpha = 0;
        CG.blocksRaycasts = false;
        
        transform.localScale = Vector3.one * 0.9f;
        // It grows from 0.9 to 1.1 over 0.7s and shrinks back over 0.7s, a 1.4s cycle repeated
        // forever by SetLoops(-1).
        DOTween.Sequence().Append(transform.DOScale(Vector3.one * 1.1f, 0.7f)).Append(transform.DOScale(Vector3.one * 0.9f, 0.7f)).SetLoops(-1);
        StartCoroutine(waitIcon());
    }
    IEnumerator waitIcon()
    {
        while (true)
        {
            // Polling has no timeout; the loop ends only after the first successful show.
            if (TJMain.Instance.isIconReady() && TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
            {
                TJDataItem data = TJMain.Instance.GetIconData();
                Debug.Log("IconData = " + data);
                icon.sprite = data.iconSprite;
                TJMain.Instance.ShowIconEvent();
                CG.blocksRaycasts = true;
                CG.alpha = 1;
                Debug.Log("icon show");
                break;
            }
            yield return new WaitForSeconds(0.5f);
        }
        
    }

    public void Close()
    {
        Destroy(gameObject);
    }

    public void OnClick() 
    {
        TJMain.Instance.OpenIconUrl(); 
    }

}
