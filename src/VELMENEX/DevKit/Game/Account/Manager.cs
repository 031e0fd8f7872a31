/*
 * Resolves the player id. When visitor is set, the device's unique identifier is used. Otherwise
 * the APlayerId component on the TJDK object supplies it, and an empty string is returned if none
 * is obtained.
 */
using UnityEngine;
using VELMENEX.DevKit;

namespace VELMENEX.DevKit.Game.Account
{
    public class Manager : KBI<Manager>
    {
        public static string PlayerId
        {
            get
            {
                if (Instance.visitor) return SystemInfo.deviceUniqueIdentifier;
                var loginId = TJDK.GetComponent<APlayerId>();
                if (loginId != null) return loginId.PlayerId;
                return string.Empty;
            }
        }
        public bool visitor;//是否允许游客登录
    }
}
