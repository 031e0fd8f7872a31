/*
 * Abstract singleton that shows banners, plus the Param used by this namespace's ad calls: an id,
 * a place and an empty CallbackInfo.
 */
using UnityEngine;

namespace VELMENEX.DevKit.Game.AD
{
    public abstract class AShowBanner : KBI<AShowBanner>
    {
        public abstract void ShowBanner(Param param);
    }
    public class Param
    {
        public string id;
        public Place place;
        public CallbackInfo cbi = new CallbackInfo();
    }
}
