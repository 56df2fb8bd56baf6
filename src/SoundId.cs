/*
 * Lists each sound effect, music track and jingle by id and maps it to a path under Resources,
 * which AudioManager loads on first use. SE_ZERO and NUM are markers rather than sounds: the
 * manager ignores SE_ZERO in PlayOneShotSe and uses NUM as its no-track value.
 */
using UnityEngine;

public class SoundId
{
	/// <summary>
	/// Effects, movement effects, music and jingles are grouped only by order; AudioManager treats
	/// an id as effect or music by which method receives it, not by its range.
	/// </summary>
	public enum ID 
	{
		SE_ZERO = 0,

		SE_GAME_START,
		SE_BUTTON,
		SE_CANCEL,
		SE_MISS,
		SE_PI,
		SE_COIN,

		SE_SLASH,
		SE_BLOW,
		SE_WHACK,
		SE_SPARKRUN,
		SE_PUYON,
		SE_ARROW,
		SE_DARK_BALL_M,
		SE_DARK_BALL_L,
		SE_SHELL,
		SE_BOM,
		SE_GUN,
		SE_LOVE,
		SE_SPLASH,
		SE_THROW_LIGHT,
		SE_BA,
		SE_ZA,
		SE_KATI,
		SE_GAIN,
		SE_NYAN,

		SE_MOVE_SLASH_S,
		SE_MOVE_SLASH_M,
		SE_MOVE_SLASH_L,
		SE_MOVE_BLOW,
		SE_MOVE_SWING,
		SE_MOVE_FIRE,

		BGM_TITLE,
		BGM_SELECT,
		BGM_BATTLE,
		BGM_CLEAR,
		BGM_VS_RESULT,

		JINGLE_WIN,
		JINGLE_LOSE,

		NUM,
	}

	/// <summary>
	/// Paths carry no file extension, as Resources.Load expects.
	/// </summary>
	public static string GetResourcePath(ID id)
	{
		switch(id)
		{
		case ID.SE_GAME_START:	return "Sounds/pp_decide_big_fantasy2";
		case ID.SE_BUTTON:		return "Sounds/pp_cursor_soft2";
		case ID.SE_CANCEL:		return "Sounds/se_maoudamashii_system42";
		case ID.SE_MISS:		return "Sounds/pp_battle_attackmiss";
		case ID.SE_PI:			return "Sounds/pp_cursor_firm";
		case ID.SE_COIN:		return "Sounds/pp_decision_small_coin";

		case ID.SE_SLASH:		return "Sounds/pp_hit_normal2";
		case ID.SE_BLOW:		return "Sounds/pp_hit_normal5";
		case ID.SE_WHACK:		return "Sounds/pp_hit_normal";
		case ID.SE_SPARKRUN:	return "Sounds/pp_elec_sparkrun";
		case ID.SE_PUYON:		return "Sounds/pp_monster_puyon";
		case ID.SE_ARROW:		return "Sounds/mm_arrow01";
		case ID.SE_DARK_BALL_M:	return "Sounds/pp_foot_jump";
		case ID.SE_DARK_BALL_L:	return "Sounds/pp_earth_rock2";
		case ID.SE_SHELL:		return "Sounds/pp_hit_strong3";
		case ID.SE_BOM:			return "Sounds/pp_mono_fall_heavy";
		case ID.SE_GUN:			return "Sounds/se_maoudamashii_battle_gun01";
		case ID.SE_LOVE:		return "Sounds/pp_chuushou_surprise";
		case ID.SE_SPLASH:		return "Sounds/pp_water_splash";
		case ID.SE_THROW_LIGHT:	return "Sounds/pp_move_hand_throw_light";
		case ID.SE_BA:			return "Sounds/pp_move_collide3";
		case ID.SE_ZA:			return "Sounds/pp_weapon_knife";
		case ID.SE_KATI:		return "Sounds/se_maoudamashii_se_ignition04";
		case ID.SE_GAIN:		return "Sounds/se_maoudamashii_battle10";
		case ID.SE_NYAN:		return "Sounds/pp_voice_small2";

		case ID.SE_MOVE_SLASH_S:	return "Sounds/mm_swing13";
		case ID.SE_MOVE_SLASH_M:	return "Sounds/mm_arrow02";
		case ID.SE_MOVE_SLASH_L:	return "Sounds/mm_swing40_a";
		case ID.SE_MOVE_BLOW:		return "Sounds/mm_swing25_c";
		case ID.SE_MOVE_SWING:		return "Sounds/mm_swing37_a";
		case ID.SE_MOVE_FIRE:		return "Sounds/se_maoudamashii_retro01";

		case ID.BGM_TITLE:	return "Sounds/8bit-act01_title";
		case ID.BGM_SELECT:	return "Sounds/8bit-act02_select";
		case ID.BGM_BATTLE:	return "Sounds/8bit-act08_boss01";
		case ID.BGM_CLEAR:	return "Sounds/BGM039-070616-tamagokarahyokkori-mp3";
		// Both ids name the same file, but AudioManager keys sources by id, so each gets its own
		// source when played.
		case ID.BGM_VS_RESULT:	return "Sounds/BGM039-070616-tamagokarahyokkori-mp3";

		case ID.JINGLE_WIN:	return "Sounds/8bit-ME_Victory01";
		case ID.JINGLE_LOSE:return "Sounds/ME048-151031-gameover07-wav";
		// SE_ZERO, NUM and any id without a case fall through to an empty string.
		default: 			return string.Empty;
		}
	}
}
