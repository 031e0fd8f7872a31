namespace VELMENEX.DevKit.Game
{
    /// <summary>
    /// 表示SDK正常函数返回的结果
    /// </summary>
    public enum Result{       
        /// <summary>
        /// 成功 is 0, so an uninitialized Result reads as success.
        /// </summary>
        成功,     //SDK返回的结果正常，并且开发者能从结果中获取他要的结果
        失败,     //SDK返回的结果异常，并且开发者无法从返回的结果中获取他要的数据
    }
	
}
