/*
 * Declares the two ad types, icon and insert, valued 0 and 1.
 */
namespace BelviNia.TJAndroid.TJMiniAd{
	public enum ADTYPE{
		icon,
		insert,
	}
}
