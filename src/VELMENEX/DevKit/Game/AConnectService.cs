/*
 * Abstract KBI singleton that connects a service, plus a Param whose cbi starts as an empty
 * CallbackInfo.
 */
using UnityEngine;

namespace VELMENEX.DevKit.Game
{
    public abstract class AConnectService : KBI<AConnectService>
    {
        public abstract void ConnectService(Param param);
    }
    public class Param
    {
        public CallbackInfo cbi = new CallbackInfo();
    }
}
