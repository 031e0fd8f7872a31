/*
 * KBI singleton that holds the app id and channel set on the component, exposing both statically
 * through Instance. AppUrl builds a store link based on the running platform.
 */
using VELMENEX.DevKit;
using VELMENEX.DevKit.DataBase;
using UnityEngine;

namespace VELMENEX.DevKit.APP
{
    public class Manager : KBI<Manager>
    {
        public string appid;
        public string channel;
        /// <summary>
        /// Reading AppId or Channel goes through Instance, which finds or adds this component on
        /// the TJDK object.
        /// </summary>
        public static string AppId { get { return Instance.appid; } }
        public static string Channel { get { return Instance.channel; } }
        public static string AppUrl
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.IPhonePlayer:
                        return "https://itunes.apple.com/app/id" + AppId;
                    case RuntimePlatform.Android:
                        // Android uses the application identifier rather than appid.
                        return "https://play.google.com/store/apps/details?id=" + Application.identifier;
                    default:
                        // Every other platform, the editor included, gets a fixed web address.
                        return "https://www.baidu.com/";
                }
            }
        }
    }
}
