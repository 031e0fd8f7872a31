using UnityEngine;

namespace VELMENEX.DevKit.Game.IAP
{
    /// <summary>
    /// Abstract KBI singleton that queries all purchases.
    /// </summary>
    public abstract class AQueryAll : KBI<AQueryAll>
    {
        public abstract void QueryAll(Param param);
    }
}
