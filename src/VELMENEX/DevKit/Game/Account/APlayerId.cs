using UnityEngine;

namespace VELMENEX.DevKit.Game.Account
{
    /// <summary>
    /// Abstract KBI singleton that exposes a read-only PlayerId string.
    /// </summary>
    public abstract class APlayerId : KBI<APlayerId>
    {
        public abstract string PlayerId { get; }
    }
}
