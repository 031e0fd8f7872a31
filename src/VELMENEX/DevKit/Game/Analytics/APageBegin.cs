using UnityEngine;

namespace VELMENEX.DevKit.Game.Analytics
{
    /// <summary>
    /// Abstract KBI singleton that marks the start of a page view.
    /// </summary>
    public abstract class APageBegin : KBI<APageBegin>
    {
        public abstract void PageBegin(Param param);
    }
}
