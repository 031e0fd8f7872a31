using UnityEngine;

namespace VELMENEX.DevKit.Game.IAP
{
    /// <summary>
    /// Abstract KBI singleton that consumes a purchase described by Param.
    /// </summary>
    public abstract class AConsume : KBI<AConsume>
    {
        public abstract void Consume(Param param);
    }
}
