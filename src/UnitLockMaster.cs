/*
 * Maps nine unit IDs to one other unit ID each, and answers lookups for any ID outside the map
 * with ZERO.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UnitLockMaster {
	//キャラ→解除キャラMap
	private static readonly Dictionary<UnitId.ID, UnitId.ID> KEY_UNIT_MAP = new Dictionary<UnitId.ID, UnitId.ID>{
		{ UnitId.ID.GUNMAN, UnitId.ID.WARRIOR },
		{ UnitId.ID.PRINCESS, UnitId.ID.CATWOMAN },
		{ UnitId.ID.SKULLKNIGHT, UnitId.ID.DRAGOON },
		{ UnitId.ID.BATTLECRAB, UnitId.ID.BIRDMAN },
		{ UnitId.ID.MACHINIST, UnitId.ID.HUNTER },
		{ UnitId.ID.DEATH, UnitId.ID.ANGEL },
		{ UnitId.ID.SLIMEKING, UnitId.ID.MONK },
		{ UnitId.ID.CACTUSBALL, UnitId.ID.PIRATES },
		{ UnitId.ID.LUCIFER, UnitId.ID.KNIGHT },
    };

	//----------------------------------------
	//キャラ→解除キャラMap
	//----------------------------------------
	public static UnitId.ID GetKeyUnit(UnitId.ID id) {
		if(KEY_UNIT_MAP.ContainsKey(id)) {
			return KEY_UNIT_MAP[id];
		}
		// Unmapped IDs, e.g. SWORDSMAN, get ZERO.
		return UnitId.ID.ZERO;
    }
}
