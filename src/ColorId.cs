using UnityEngine;

/// <summary>
/// カラーのID
/// </summary>
public class ColorId
{
	public enum ID
	{
		/// <summary>
		/// NUM stays last as the entry count, so new colors go before it.
		/// </summary>
		ZERO,						// 赤ちゃんユニットのため
		WHITE,						// 白
		GRAY,						// グレー
		BLACK,						// 黒
		THEME_COLOR_ARCADE,			// アーケードモードのテーマカラー
		THEME_COLOR_ENDLESS,		// エンドレスモードのテーマカラー
		THEME_COLOR_1P,				// １Ｐのテーマカラー
		THEME_COLOR_2P,				// ２Ｐのテーマカラー
		THEME_COLOR_OTHER,			// 名前表示用
		BUTTON_TEXT,				// ボタン(背景基本黒で文字基本白)
		NUM,
	};

	
}
