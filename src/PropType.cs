/// <summary>
/// gun is 2. The trailing comma adds no member.
/// </summary>
public enum PropType {
	coin,
	life,
	gun,//散弹枪
}
