/*
 * Gathers the platform keys, ids, channel id and app name as public string constants in one static
 * class, so callers read them from one place.
 */
using System;

namespace BelviNia.Data{
	/// <summary>
	/// Because the members are const, their values are compiled into any code that uses them, and
	/// code in another assembly keeps an old value until it is rebuilt.
	/// </summary>
	public static class SDKData{
	/// <summary>
	/// AwakeTime is a string, so code that needs it as a number has to parse it first.
	/// </summary>
	public const String AwakeTime           = "0";                                      // 启动时间
	public const String TjAppKey            = "YOUR_APP_KEY";                           // 平台Key
	public const String BuglyAppID          = "YOUR_BUGLY_APP_ID";                      // 捕蛙Key
	public const String MiniAdAppKey        = "YOUR_APP_KEY";                           // 微普Key
	public const String XiaomiAppId         = "YOUR_XIAOMI_APP_ID";                     // 小米AppID
	public const String XiaomiBannerKey     = "YOUR_XIAOMI_BANNER_KEY";                 // 小米Banner
	public const String XiaomiInsertKey     = "YOUR_XIAOMI_INSERT_KEY";                 // 小米插屏
	public const String XiaomiSplashKey     = "YOUR_XIAOMI_SPLASH_KEY";                 // 小米开屏
	/// <summary>
	/// XiaomiPayAppId holds the same text as XiaomiAppId, but the two are separate constants, so
	/// changing one leaves the other as it is.
	/// </summary>
	public const String XiaomiPayAppId      = "YOUR_XIAOMI_APP_ID";                     // Mi Pay AppId
	public const String XiaomiPayAppKey     = "YOUR_XIAOMI_PAY_APP_KEY";                // Mi Pay AppKey
    public const String TalkingDataKey      = "";                                       // TalkingData
	public const String GdtAppId            = "YOUR_GDT_APP_ID";                        // 广点通ID
	public const String GdtBannerKey        = "YOUR_GDT_BANNER_KEY";                    // 广点通Banner
	public const String GdtInsertKey        = "YOUR_GDT_INSERT_KEY";                    // 广点通插屏
	public const String GdtSplashKey        = "YOUR_GDT_SPLASH_KEY";                    // 广点通开屏
	public const String GdtNativeKey        = "";                                       // 广点通原生
	public const String ReyunKey            = "YOUR_REYUN_KEY";                         // 热云统计
    public const String DtseaSlotId         = "YOUR_DTSEA_SLOT_ID";                     // 点众ID
        public const String UMENG_APPKEY        = "YOUR_UMENG_APPKEY";                      //友盟key
        /// <summary>
        /// ChannelId is a plain string, so a misspelled channel name is not caught at compile time.
        /// </summary>
        public const String ChannelId           = "xiaomi";                                 //渠道Id
        public const String AppName             = "吃鸡大英雄";                                      //商品名
	}
}
