namespace VELMENEX.DevKit.Game.IAP
{
    /// <summary>
    /// 表示SDK正常函数返回的结果
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// Values run 0 to 4 by declaration order, so an unset Result reads as 成功.
        /// </summary>
        成功, //SDK返回的结果正常，并且开发者能从结果中获取他要的结果
        失败, //SDK返回的结果异常，并且开发者无法从返回的结果中获取他要的数据
        错误, //Debug版本的SDK返回的结果异常
        结束, //测试充值配置已经读完
        统计,
    }
}
