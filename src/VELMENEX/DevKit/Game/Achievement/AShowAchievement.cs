/*
 * Abstract KBI singleton that shows achievements, plus a Param carrying the target Data and an
 * empty CallbackInfo.
 */
namespace VELMENEX.DevKit.Game.Achievement
{
    public abstract class AShowAchievement : KBI<AShowAchievement>
    {
        public abstract void ShowAchievement(Param param);
    }
    public class Param
    {
        public Data data;
        public CallbackInfo cbi = new CallbackInfo();
    }
}
