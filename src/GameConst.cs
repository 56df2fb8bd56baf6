/*
 * Holds compile-time constants shared across the game: debug switches, a version label, link
 * targets and share tags, default volumes, a wait count, two packed color values, play-field and
 * bullet-field bounds, gravity, a sling power threshold, and score, ranking and unlock limits.
 * Every member is a const, so C# copies each value into the code that uses it at compile time.
 * Changing one therefore needs a rebuild of its users.
 */
using UnityEngine;

public static class GameConst
{
	//--------
	//定数
	//--------
	//デバッグ
	public const bool BELDELOR_DEBUG = false;
	public const bool DEBUG_START = false;
	public const bool FORCE_ENGLISH = false;

	//バージョン
	public const string VERSION_CODE = "VER 1.0.0";
		
	//リンク先URL
	public const string TWITTER_URL = "https://twitter.com/sample_developer";
	public const string DEVELOPER_URL = "https://play.google.com/store/apps/dev?id=DEVELOPER_ID_PLACEHOLDER";
	public const string APP_URL = "https://play.google.com/store/apps/details?id=com.example.app.slingfighter";//スリングファイター
	public const string APP_URL_REDIRECT = "http://redirect.example/redirect/redirect_slingfighter.html";//スリングファイター
	public const string APP_URL_REDIRECT_SHORT = "https://short.example/slingfighter";//スリングファイター
		
	//ツイートタグ
	public const string TWEET_TAG_JPN = "#スリングファイター";//日本語用
	public const string TWEET_TAG_ENG = "#SlingFighter";//英語用
		
	//ボリュームデフォルト
	public const int DEFAULT_BGM_VOLUME = 5;
	public const int DEFAULT_SE_VOLUME = 5;
		
	//SS
	public const int SS_WAIT_COUNT = 180;
		
	//背景色
	public const int DEFAULT_BACKGROUND_COLOR_VALUE = 1050050050;
	
	//通常フォントの色
	public const int DEFAULT_FONT_COLOR_VALUE = 1255255255;
		
	//空間サイズ値
	public const float FIELD_LEFT_X = -0.75f;
	public const float FIELD_RIGHT_X = 0.75f;
	public const float FIELD_TOP_Y = 1.0f;
	/// <summary>
	/// Equals FIELD_RIGHT_X minus FIELD_LEFT_X (0.75 − (−0.75) = 1.5), so keep the three in step if
	/// the bounds change.
	/// </summary>
	public const float FIELD_WIDTH = 1.5f;
	public const float FIELD_HEIGHT = 1.0f;
	/// <summary>
	/// The bullet bounds reach past the play-field bounds on both sides and at the top: ±1.0
	/// against ±0.75, and 1.25 against 1.0.
	/// </summary>
	public const float BULLET_FIELD_LEFT_X = -1.0f;
	public const float BULLET_FIELD_RIGHT_X = 1.0f;
	public const float BULLET_FIELD_TOP_Y = 1.25f;

	//重力
	public const float GRAVITY = 4.0f;

	//スリングパワーの閾値
	public const float SLING_POWER_THRESHOLD = 0.1f;
		
	//スコア上限値
	public const int MAX_SCORE_VALUE = 999;

	//ランキング保存数
	public const int MAX_RANKING_SAVE_NUM = 9;

	//エンドレスモードアンロック閾値
	public const int ENDLESS_UNLOCK_THRESHOLD = 1200;
}
