using UnityEngine;

namespace VELMENEX.DevKit.Game.Social
{
    /// <summary>
    /// Abstract KBI singleton that shares content, plus a Param carrying a url and an empty
    /// CallbackInfo.
    /// </summary>
    public abstract class AShare : KBI<AShare>
    {
        public abstract void Share(Param param);
    }
    public class Param
    {
        public string url;
        public CallbackInfo cbi = new CallbackInfo();
    }
}
