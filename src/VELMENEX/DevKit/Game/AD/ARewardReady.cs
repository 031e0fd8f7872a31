using UnityEngine;

namespace VELMENEX.DevKit.Game.AD
{
    /// <summary>
    /// Abstract KBI singleton that reports whether a reward ad is ready.
    /// </summary>
    public abstract class ARewardReady : KBI<ARewardReady>
    {
        public abstract bool RewardReady(Param param);
    }
}
