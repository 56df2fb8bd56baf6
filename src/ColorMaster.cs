/*
 * Maps colour ids to fixed RGB colours and maps a game mode to the colour id of its theme.
 * GetThemeColor chooses an id and then resolves it through GetColor, so unknown ids fall back to
 * white.
 */
using System.Collections.Generic;
using UnityEngine;

//×××××××××××××××××××××××××
//色情報マスタ
//×××××××××××××××××××××××××
public class ColorMaster {

	/// <summary>
	/// Built once by the static constructor; each Color is given as RGB floats in 0..1 with alpha
	/// left at Color's default.
	/// </summary>
	private static Dictionary<ColorId.ID, Color> COLOR_MAP = null;
	static ColorMaster() {
		Dictionary<ColorId.ID, Color> map = new Dictionary<ColorId.ID, Color>();
		map.Add(ColorId.ID.WHITE                  , new Color(1.0f, 1.0f, 1.0f));
		map.Add(ColorId.ID.GRAY                   , new Color(0.5f, 0.5f, 0.5f));
		map.Add(ColorId.ID.BLACK                  , new Color(0.0f, 0.0f, 0.0f));
		map.Add(ColorId.ID.THEME_COLOR_ARCADE     , new Color(0.5f, 0.5f, 0.5f));
		map.Add(ColorId.ID.THEME_COLOR_ENDLESS    , new Color(0.51f, 0.51f, 0.40f));
		map.Add(ColorId.ID.THEME_COLOR_1P         , new Color(0.5f, 0.65f, 0.78f));
		map.Add(ColorId.ID.THEME_COLOR_2P         , new Color(0.78f, 0.5f, 0.5f));
		map.Add(ColorId.ID.THEME_COLOR_OTHER      , new Color(0.95f, 0.95f, 0.95f));
		map.Add(ColorId.ID.BUTTON_TEXT            , new Color(0.2f, 0.2f, 0.2f));
		COLOR_MAP = map;
	}

	/// <summary>
	/// An id with no entry returns WHITE, so callers always get a colour.
	/// </summary>
	public static Color GetColor(ColorId.ID id) {
		if (COLOR_MAP.ContainsKey(id)) {
			return COLOR_MAP[id];
		} else {
			return COLOR_MAP[ColorId.ID.WHITE];
		}
	}

	/// <summary>
	/// TUTORIAL shares the arcade colour, VS picks the 1P or 2P colour by isTop, and any mode not
	/// listed keeps THEME_COLOR_OTHER.
	/// </summary>
	public static Color GetThemeColor(GameModeId.ID mode, bool isTop) {
		ColorId.ID id = ColorId.ID.THEME_COLOR_OTHER;
		switch (mode) {
		case GameModeId.ID.TUTORIAL:
		case GameModeId.ID.ARCADE:
			id = ColorId.ID.THEME_COLOR_ARCADE;
			break;
		case GameModeId.ID.ENDLESS:
			id = ColorId.ID.THEME_COLOR_ENDLESS;
			break;
		case GameModeId.ID.VS:
			id = isTop ? ColorId.ID.THEME_COLOR_1P : ColorId.ID.THEME_COLOR_2P;
			break;
		}
		return GetColor(id);
	}
}
