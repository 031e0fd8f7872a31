using UnityEngine;

namespace VELMENEX.DevKit.Game.Analytics
{
    /// <summary>
    /// Abstract KBI singleton that marks the end of a page view.
    /// </summary>
    public abstract class APageEnd : KBI<APageEnd>
    {
        public abstract void PageEnd(Param param);
    }
}
