using VELMENEX.DevKit;
using UnityEngine;
using VELMENEX.DevKit.DataBase.Product;

namespace VELMENEX.DevKit.Game.IAP
{
    /// <summary>
    /// Abstract KBI singleton that starts a purchase, plus a Param carrying the product Data and an
    /// empty CallbackInfo for results.
    /// </summary>
    public abstract class APurchase : KBI<APurchase>
    {
        public abstract void Purchase(Param param);
    }
    public class Param
    {
        public Data data;
        public CallbackInfo cbi = new CallbackInfo();
    }
}
