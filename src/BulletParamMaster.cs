/*
 * Holds a fixed table of bullet parameters keyed by bullet id and built once in the static
 * constructor. GetParam looks ids up in that table and falls back to the ZERO entry.
 */
using System.Collections.Generic;
using UnityEngine;

//×××××××××××××××××××××××××
//弾パラメータマスタ
//×××××××××××××××××××××××××
public class BulletParamMaster {

	/// <summary>
	/// Filled only by the static constructor, so it is already built before GetParam first reads
	/// it; each id appears once, because Dictionary.Add throws on a duplicate key.
	/// </summary>
	private static Dictionary<BulletId.ID, BulletParamData> PARAM_MAP = null;
	static BulletParamMaster() {
		Dictionary<BulletId.ID, BulletParamData> map = new Dictionary<BulletId.ID, BulletParamData>();
		// Each entry repeats its own key as the first argument of BulletParamData and gives the
		// second value as listed.
		map.Add(BulletId.ID.ZERO                   , new BulletParamData(BulletId.ID.ZERO, 0));
		map.Add(BulletId.ID.COIN                   , new BulletParamData(BulletId.ID.COIN, 1));
		map.Add(BulletId.ID.ARROW                  , new BulletParamData(BulletId.ID.ARROW, 10));
		map.Add(BulletId.ID.LOVE_ARROW             , new BulletParamData(BulletId.ID.LOVE_ARROW, 10));
		map.Add(BulletId.ID.DARK_BALL_S            , new BulletParamData(BulletId.ID.DARK_BALL_S, 6));
		map.Add(BulletId.ID.DARK_BALL_M            , new BulletParamData(BulletId.ID.DARK_BALL_M, 8));
		map.Add(BulletId.ID.DARK_BALL_L            , new BulletParamData(BulletId.ID.DARK_BALL_L, 10));
		map.Add(BulletId.ID.SLIME_BALL             , new BulletParamData(BulletId.ID.SLIME_BALL, 6));
		map.Add(BulletId.ID.BONE                   , new BulletParamData(BulletId.ID.BONE, 8));
		map.Add(BulletId.ID.SHELL                  , new BulletParamData(BulletId.ID.SHELL, 14));
		map.Add(BulletId.ID.SHOCKWAVE              , new BulletParamData(BulletId.ID.SHOCKWAVE, 6));
		map.Add(BulletId.ID.SMOKEBALL              , new BulletParamData(BulletId.ID.SMOKEBALL, 4));
		map.Add(BulletId.ID.GUN                    , new BulletParamData(BulletId.ID.GUN, 8));
		map.Add(BulletId.ID.AQUA_BALL              , new BulletParamData(BulletId.ID.AQUA_BALL, 6));
		PARAM_MAP = map;
	}

	/// <summary>
	/// Returns the shared BulletParamData instance for the id, not a copy; an id with no entry gets
	/// the ZERO entry instead of throwing.
	/// </summary>
	public static BulletParamData GetParam(BulletId.ID id) {
		if (PARAM_MAP.ContainsKey(id)) {
			return PARAM_MAP[id];
		} else {
			return PARAM_MAP[BulletId.ID.ZERO];
		}
	}
}
