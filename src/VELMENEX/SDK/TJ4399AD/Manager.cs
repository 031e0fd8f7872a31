/*
 * Empty KBI singleton in the TJ4399AD namespace that adds nothing to its base.
 */
using UnityEngine;
using VELMENEX.DevKit;


namespace VELMENEX.SDK.TJ4399AD
{
    public class Manager : KBI<Manager>
    {

    }
}
