using UnityEngine;

namespace VELMENEX.DevKit.Game
{
    /// <summary>
    /// Abstract KBI singleton that exposes a read-only ServiceConnected flag.
    /// </summary>
    public abstract class AServiceConnected : KBI<AServiceConnected>
    {
        public abstract bool ServiceConnected { get; }
    }
}
