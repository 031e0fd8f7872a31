/*
 * Abstract KBI singleton whose implementations register an Action through AddBackgroundListener.
 */
using UnityEngine;

namespace VELMENEX.DevKit.APP
{
    public abstract class AAddBackgroundListener : KBI<AAddBackgroundListener>
    {
        public abstract void AddBackgroundListener(System.Action a);
    }
}
