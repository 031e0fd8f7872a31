/*
 * Declares the two show styles, icon and floating, valued 0 and 1.
 */
namespace BelviNia.TJAndroid.TJMiniAd{
	public enum SHOWSTYLE{
		icon,
		floating,
	}
}
