/*
 * Declares the two link target kinds, app and h5, valued 0 and 1.
 */
namespace BelviNia.TJAndroid.TJMiniAd{
	public enum URLTYPE{
		app,
		h5,
	}
}
