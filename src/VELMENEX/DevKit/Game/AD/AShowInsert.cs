using UnityEngine;

namespace VELMENEX.DevKit.Game.AD
{
    /// <summary>
    /// Abstract KBI singleton that shows an insert ad described by Param.
    /// </summary>
    public abstract class AShowInsert : KBI<AShowInsert>
    {
        public abstract void ShowInsert(Param param);
    }
}
