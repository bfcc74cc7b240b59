/// <summary>
/// Global constants: booster slot cap, names of the materials loaded from the environment asset
/// bundles, links, the screenshot file name, the road layer and the notification deep-link target.
/// </summary>
public static class GameConstants
{
	/// <summary>
	/// Environment of an area segment.
	/// </summary>
	public enum SEGMENT_ENVIRONMENT
	{
	}

	public const int AMOUNT_OF_BOOSTERS_UNLOCKABLE = 3;

	/// <summary>
	/// Deep-link target of the free loot notifications ("rdir=" + this).
	/// </summary>
	public const string OPEN_SHOP_LOOTBOX = "OPEN_SHOP_LOOTBOX";
	public const string SCREENSHOT_FILE_NAME = "screenshot.png";
	/// <summary>
	/// Layer of the road colliders.
	/// </summary>
	public const string ROADMASK = "Road";

	public const string URL_FB_DALMETOR = "https://example.com/facebook/dalmetor";
	public const string URL_FB_ELVEDOR = "https://example.com/facebook/elvedor";
	public const string URL_TWITTER_DALMETOR = "https://example.com/twitter/dalmetor";
	public const string URL_PRIVACY_POLICY = "https://example.com/privacy";
	public const string URL_MORE_GAMES = "https://example.com/games";
	public const string URL_FAQ = "https://example.com/faq";
	public const string URL_NEWSLETTER = "https://example.com/newsletter";
	public const string EMAIL_SUPPORT = "mailto:support@example.com";
	public const string EMAIL_FEEDBACK = "mailto:feedback@example.com";

	public const string FINISH_MATERIAL_NAME = "finish";
	public const string START_MATERIAL_NAME = "start";
	public const string FRONT_MATERIAL_NAME = "front";
	public const string TOP_MATERIAL_NAME = "top";
	public const string FRONT_START_MATERIAL_NAME = "front_start";
	public const string PLATFORM_MATERIAL_NAME = "platform";
	public const string WATER_FRONT_MATERIAL_NAME = "water_front";
	public const string WATER_TOP_MATERIAL_NAME = "water_top";
	public const string BACKGROUND_MATERIAL_NAME = "background";
	public const string MIDGROUND_MATERIAL_NAME = "midground";
}
