using UnityEngine;

namespace VELMENEX.DevKit.Game.AD
{
    /// <summary>
    /// Abstract KBI singleton that reports whether an insert ad is ready.
    /// </summary>
    public abstract class AInsertReady : KBI<AInsertReady>
    {
        public abstract bool InsertReady(Param param);
    }
}
