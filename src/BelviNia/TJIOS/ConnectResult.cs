namespace BelviNia.TJIOS {
	/// <summary>
	/// SUCCESS is 0, so a default ConnectResult reads as success.
	/// </summary>
	public enum ConnectResult{  // 用作C#调用注册完成回调的返回值
		SUCCESS,                // 初始化成功
		FAIL,                   // 初始化失败
	}
}
