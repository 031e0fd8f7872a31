/// <summary>
/// Names five unlock conditions, valued 0 to 4 in declaration order.
/// </summary>
public enum UnlockType
{
	最高得分,
	枪的数量,
	通缉令完成,
	每日登陆,
	金币累计
}
