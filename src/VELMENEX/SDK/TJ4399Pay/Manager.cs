/*
 * Empty KBI singleton in the TJ4399Pay namespace that adds nothing to its base.
 */
using UnityEngine;
using VELMENEX.DevKit;


namespace VELMENEX.SDK.TJ4399Pay
{
    public class Manager : KBI<Manager>
    {

    }
}
