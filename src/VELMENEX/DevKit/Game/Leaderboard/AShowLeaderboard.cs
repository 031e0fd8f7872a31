using UnityEngine;

namespace VELMENEX.DevKit.Game.Leaderboard
{
    /// <summary>
    /// Abstract KBI singleton that shows a leaderboard described by Param.
    /// </summary>
    public abstract class AShowLeaderboard : KBI<AShowLeaderboard>
    {
        public abstract void ShowLeaderboard(Param param);
    }
}
