using UnityEngine;

namespace VELMENEX.DevKit.Game.AD
{
    /// <summary>
    /// Abstract KBI singleton that removes a banner described by Param.
    /// </summary>
    public abstract class ARemoveBanner : KBI<ARemoveBanner>
    {
        public abstract void RemoveBanner(Param param);
    }
}
