using UnityEngine;

namespace VELMENEX.DevKit.Game.AD
{
    /// <summary>
    /// Abstract KBI singleton that shows a reward ad described by Param.
    /// </summary>
    public abstract class AShowReward : KBI<AShowReward>
    {
        public abstract void ShowReward(Param param);
    }
}
