/*
 * Empty KBI singleton in the TJXiaomiAd namespace that adds nothing to its base.
 */
using UnityEngine;
using VELMENEX.DevKit;


namespace VELMENEX.SDK.TJXiaomiAd
{
    public class Manager : KBI<Manager>
    {

    }
}
