/*
 * Abstract KBI singleton whose implementations handle a review request for an app id.
 */
using UnityEngine;

namespace VELMENEX.DevKit.APP
{
    public abstract class AReviewApp : KBI<AReviewApp>
    {
        public abstract void ReviewApp(string appid);
    }
}
