using UnityEngine;

namespace VELMENEX.DevKit.Game.Analytics
{
    /// <summary>
    /// Abstract KBI singleton that records an analytics event, plus a Param carrying its id.
    /// </summary>
    public abstract class AEvent : KBI<AEvent>
    {
        public abstract void Event(Param param);
    }
    public class Param
    {
        public string id;
    }
}
