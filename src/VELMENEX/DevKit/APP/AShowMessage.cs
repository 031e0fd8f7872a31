/*
 * Abstract KBI singleton whose implementations display a message string.
 */
using UnityEngine;
using VELMENEX.DevKit;

namespace VELMENEX.DevKit.APP
{
    public abstract class AShowMessage : KBI<AShowMessage>
    {
        public abstract void ShowMessage(string msg);
    }
}
