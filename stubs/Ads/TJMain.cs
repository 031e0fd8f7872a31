// Stand-in for the ad SDK (BelviNia.TJAndroid.Ads): the promo icon the host hands in, its impressions and the addresses it would open.
using System.Collections.Generic;
using UnityEngine;

namespace BelviNia.TJAndroid.Ads
{
    public class TJDataItem
    {
        public Sprite iconSprite;
        public string url;

        public override string ToString() => "TJDataItem(" + url + ")";
    }

    public class TJMain
    {
        static TJMain instance;
        public static TJMain Instance => instance ??= new TJMain();

        TJDataItem icon;
        public int iconShows;
        public readonly List<string> openedUrls = new List<string>();

        // Host side: no icon until the host hands one in.
        public void SetIcon(Sprite sprite, string url) => icon = new TJDataItem { iconSprite = sprite, url = url };

        public void Reset()
        {
            icon = null;
            iconShows = 0;
            openedUrls.Clear();
            TJSDKBase.Instance.adLocState = AdLocation.AdLocState.Open;
        }

        public bool isIconReady() => icon != null;
        public TJDataItem GetIconData() => icon;
        public void ShowIconEvent() => iconShows++;
        public void OpenIconUrl() { if (icon != null) openedUrls.Add(icon.url); }
    }

    public class TJSDKBase
    {
        static TJSDKBase instance;
        public static TJSDKBase Instance => instance ??= new TJSDKBase();

        public AdLocation.AdLocState adLocState = AdLocation.AdLocState.Open;
        public AdLocation.AdLocState GetAdLocState() => adLocState;
    }

    public class AdLocation
    {
        public enum AdLocState { Open, Close }
    }
}
