using UnityEngine;
using UnityEngine.UI;

public class EncountMaster {
	//対戦相手キャラID
	private static readonly UnitId.ID[][] ENCOUNT_UNIT_LIST = new UnitId.ID[][] { 
		//ラウンド０
		new UnitId.ID[] { UnitId.ID.KNIGHT, UnitId.ID.MONK },
		//ラウンド１
		new UnitId.ID[] { UnitId.ID.HUNTER, UnitId.ID.DRAGOON, UnitId.ID.GUNMAN },
		//ラウンド２
		new UnitId.ID[] { UnitId.ID.WARRIOR, UnitId.ID.SLIMEKING, UnitId.ID.PIRATES },
		//ラウンド３
		new UnitId.ID[] { UnitId.ID.SWORDSMAN, UnitId.ID.CATWOMAN, UnitId.ID.BIRDMAN },
		//ラウンド４
		new UnitId.ID[] { UnitId.ID.MACHINIST, UnitId.ID.ANGEL, UnitId.ID.PRINCESS },
		//ラウンド５
		new UnitId.ID[] { UnitId.ID.SKULLKNIGHT, UnitId.ID.BATTLECRAB, UnitId.ID.CACTUSBALL },
		//ラウンド６
		new UnitId.ID[] { UnitId.ID.LUCIFER, UnitId.ID.DEATH },
    };

	//----------------------------------------
	//ボスラウンドか？
	//----------------------------------------
	public static bool IsBossRound(int round) {
		// Rounds are 1-based and the table holds 7 rounds, so only round 8 and above count as the
		// boss round. Round 0 or below is never a boss round.
		if(round > ENCOUNT_UNIT_LIST.Length) {
			return true;
		}
		return false;
	}

	//----------------------------------------
	//総ラウンド数取得
	//----------------------------------------
	public static int GetTotalRoundNum() {
		//ボスラウンドの分も足す
		return ENCOUNT_UNIT_LIST.Length + 1;
	}

	//----------------------------------------
	//対戦相手ユニットID取得(ラウンドごと)
	//----------------------------------------
	public static UnitId.ID GetEncountUnit(UnitId.ID myUnit, UnitId.ID rivalUnit, int round, int seed) {
		// Round 1 uses table row 0. Any round outside the table, boss rounds included, skips
		// straight to the fallback below.
		int encountArrNo = round - 1;
		if(encountArrNo >= 0 && encountArrNo < ENCOUNT_UNIT_LIST.Length) {
			// Tries up to 5 seeds (seed, seed+1, and so on) to find an opponent who is neither the
			// player's unit nor the current rival. The same seed always gives the same choice.
			for(int cnt = 0; cnt < 5; ++cnt) {
				int val = RandomManager.Instance.GetIntRandBySeed(0, ENCOUNT_UNIT_LIST[encountArrNo].Length, seed + cnt);
				UnitId.ID rival = ENCOUNT_UNIT_LIST[encountArrNo][val];
				if(rival != myUnit && rival != rivalUnit) {
					return rival;
				}
			}
		}
		// Reached when the round has no table row or all 5 picks clashed. This result is not
		// checked against myUnit or rivalUnit.
		return UnitId.GetRandomUnit();
    }

	//----------------------------------------
	//ランダムでユニット取得
	//----------------------------------------
	public static UnitId.ID GetRandomUnit(UnitId.ID myUnit, int seed) {
		for(int cnt = 0; cnt < 5; ++cnt) {
			// Builds an ID by casting a number from the KNIGHT to NUM range. This depends on the enum
			// values of playable units sitting in that span, so values 0 to 2 (ZERO, DOLL, RANDOM)
			// are skipped.
			UnitId.ID rival = (UnitId.ID)RandomManager.Instance.GetIntRandBySeed((int)UnitId.ID.KNIGHT, (int)UnitId.ID.NUM, seed + cnt);
			if(rival != myUnit) {
				return rival;
			}
		}
		// Fallback after 5 picks that all equal myUnit. It is not checked against myUnit.
		return UnitId.GetRandomUnit();
	}
}
