using UnityEngine;

namespace VELMENEX.DevKit.Game.Leaderboard
{
    /// <summary>
    /// Abstract KBI singleton that submits a score, plus a Param carrying the leaderboard Data, an
    /// integer score and an empty CallbackInfo.
    /// </summary>
    public abstract class AReportScore : KBI<AReportScore>
    {
        public abstract void ReportScore(Param param);
    }
    public class Param
    {
        public Data data;
        public int score;
        public CallbackInfo cbi = new CallbackInfo();

    }
}
