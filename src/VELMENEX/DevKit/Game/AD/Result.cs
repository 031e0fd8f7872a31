namespace VELMENEX.DevKit.Game.AD
{
    /// <summary>
    /// 表示SDK正常函数返回的结果
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// Values are implicit from 0, so 点击 is the default. Reordering changes every integer.
        /// </summary>
        点击,           //用户点击了插屏
        关闭,           //用户关闭了插屏
        曝光,           //用户成功展示了插屏
        没有广告,       //没有广告可以展示
        发放奖励,       //视频播放完成，发放奖励
        不发奖励,       //视频播放未完成，不发奖励
    }
}
