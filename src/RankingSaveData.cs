/*
 * Serializable ranking store: two fixed-length top lists (arcade and endless), best scores for
 * each unit, and the current player name. Each ranking entry packs the unit ID and the score into
 * one int as unitId × 1000000 + score, and the player name sits in a parallel string array at the
 * same index. Every accessor first runs a Check method that creates missing arrays or pads short
 * ones with zeros and empty names, so data saved with fewer slots or fewer units still loads into
 * full-size arrays. The arcade bests for each unit also decide CheckUnlock.
 */
using UnityEngine;

/// <summary>
/// ランキングに保存するデータ
/// シリアライズする
/// </summary>
[System.Serializable()]
public class RankingSaveData
{
	/// <summary>
	/// This name is stamped into each new ranking entry; InitRankingSaveData sets it to GUEST.
	/// </summary>
	public string mPlayerName = string.Empty;																// プレイヤー名
	public int[] mArcadeUnitAndScore;																		// アーケードモードのユニットID、点数
	public string[] mArcadeName;																			// アーケードモードのユニットID、プレイヤー名
	public int[] mEndlessUnitAndScore;																		// エンドレスモードのユニットID、点数
	public string[] mEndlessName;																			// エンドレスモードのユニットID、プレイヤー名
	public int[] mArcadeBestScore;																			// ユニットごとの自己ベスト
	public int[] mEndlessBestScore;																			// ユニットごとの自己ベスト

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void InitRankingSaveData()
	{
		// Setting the arrays to null lets the Check methods rebuild them at their current sizes on
		// next use.
		mPlayerName = "GUEST";
		mArcadeUnitAndScore = null;
		mArcadeName = null;
		mArcadeBestScore = null;
		mEndlessUnitAndScore = null;
		mEndlessName = null;
		mEndlessBestScore = null;
	}

	/// <summary>
	/// スコアの配列の参照は点数を６桁右にずらしたところに
	/// 使用するキャラクタのIDを順番に積んでいる
	/// </summary>
	public int InsertArcadeScore(UnitId.ID unitId, int score)
	{
		// Scores below 1 return -1 and leave the list untouched.
		if (score < 1)
		{
			// 0点はダメ
			return -1;
		}
		CheckArcadeArray();
		int index = -1;
		// Finds the first slot whose score is at or below the new one, so on a tie the new entry
		// goes above the older equal score. Empty slots read as 0, so any positive score fills the
		// first empty slot.
		for (int i = 0; i < GameConst.MAX_RANKING_SAVE_NUM; i++)
		{
			int current = GetArcadeScore(i);
			if (score >= current)
			{
				// 現在のランキングの点数より更新した得点が
				// 低くなる場合はランクインしていない。
				index = i;
				break;
			}
		}

		// index -1 means the score is below every entry of a full list.
		if (index >= 0)
		{
			// 下位ランクのデータ移行（９位のデータは削除される）
			for (int i = GameConst.MAX_RANKING_SAVE_NUM - 1; i > index; i--)
			{
				// Entries are shifted down from the bottom so that each one is copied before it is
				// overwritten, and the last entry drops off. Example with three slots [900, 500,
				// 300] and score 600: index is 1, slot 2 takes 500, and slot 1 then receives 600.
				mArcadeUnitAndScore[i] = mArcadeUnitAndScore[i - 1];
				mArcadeName[i] = mArcadeName[i - 1];
			}

			// データ上書き
			mArcadeUnitAndScore[index] = (int)unitId * 1000000 + score;
			mArcadeName[index] = mPlayerName;
		}

		// Returns the 0-based rank gained, or -1 if the score did not enter the list.
		return index;
	}
	public int GetArcadeScore(int index)
	{
		CheckArcadeArray();
		// Indices out of range read as score 0 instead of throwing.
		if (index < 0)
		{
			return 0;
		}
		if (mArcadeUnitAndScore.Length <= index)
		{
			return 0;
		}

		// The low six digits are the score: 3004200 % 1000000 = 4200.
		return mArcadeUnitAndScore[index] % 1000000;
	}
	public UnitId.ID GetArcadeUnitId(int index)
	{
		CheckArcadeArray();
		if (index < 0)
		{
			return UnitId.ID.ZERO;
		}
		if (mArcadeUnitAndScore.Length <= index)
		{
			return UnitId.ID.ZERO;
		}
		// Integer division drops the score: 3004200 / 1000000 = 3.
		int id = mArcadeUnitAndScore[index] / 1000000;
		return (UnitId.ID)id;
	}
	public string GetArcadePlayerName(int index)
	{
		CheckArcadeArray();
		if (index < 0)
		{
			return string.Empty;
		}
		// The bounds check uses the name array's own length.
		if (mArcadeName.Length <= index)
		{
			return string.Empty;
		}
		return mArcadeName[index];
	}

	/// <summary>
	/// アーケードモードランキングデータの検査
	/// </summary>
	private void CheckArcadeArray()
	{
		// Arrays at or above MAX_RANKING_SAVE_NUM in length are kept as they are; only null or
		// shorter arrays are replaced.
		var length = GameConst.MAX_RANKING_SAVE_NUM;
		if (mArcadeUnitAndScore == null)
		{
			mArcadeUnitAndScore = new int[length];
			for (int i = 0; i < length; i++)
			{
				mArcadeUnitAndScore[i] = 0;
			}
		}
		else if (mArcadeUnitAndScore.Length < length)
		{
			// Copies into a zero-padded array of full length, so older saves with fewer slots gain
			// empty entries at the end.
			int[] tmpArray = new int[length];
			for (int i = 0; i < length; i++)
			{
				tmpArray[i] = 0;
			}
			for (int i = 0; i < mArcadeUnitAndScore.Length; i++)
			{
				tmpArray[i] = mArcadeUnitAndScore[i];
			}
			mArcadeUnitAndScore = tmpArray;
		}

		// Names are padded with empty strings rather than null, so unused slots read as
		// string.Empty.
		if (mArcadeName == null)
		{
			mArcadeName = new string[length];
			for (int i = 0; i < length; i++)
			{
				mArcadeName[i] = string.Empty;
			}
		}
		else if (mArcadeName.Length < length)
		{
			string[] tmpArray = new string[length];
			for (int i = 0; i < length; i++)
			{
				tmpArray[i] = string.Empty;
			}
			for (int i = 0; i < mArcadeName.Length; i++)
			{
				tmpArray[i] = mArcadeName[i];
			}
			mArcadeName = tmpArray;
		}
	}

	/// <summary>
	/// スコアの配列の参照は点数を６桁右にずらしたところに
	/// 使用するキャラクタのIDを順番に積んでいる
	/// </summary>
	public int InsertEndlessScore(UnitId.ID unitId, int score)
	{
		// The endless list repeats the arcade insert logic on its own arrays, including the tie
		// rule and the -1 result.
		if (score < 1)
		{
			// 0点はダメ
			return -1;
		}
		CheckEndlessArray();
		int index = -1;
		for (int i = 0; i < GameConst.MAX_RANKING_SAVE_NUM; i++)
		{
			int current = GetEndlessScore(i);
			if (score >= current)
			{
				// 現在のランキングの点数より更新した得点が
				// 低くなる場合はランクインしていない。
				index = i;
				break;
			}
		}

		if (index >= 0)
		{
			// 下位ランクのデータ移行（９位のデータは削除される）
			for (int i = GameConst.MAX_RANKING_SAVE_NUM - 1; i > index; i--)
			{
				mEndlessUnitAndScore[i] = mEndlessUnitAndScore[i - 1];
				mEndlessName[i] = mEndlessName[i - 1];
			}

			// データ上書き
			mEndlessUnitAndScore[index] = (int)unitId * 1000000 + score;
			mEndlessName[index] = mPlayerName;
		}

		return index;
	}
	public int GetEndlessScore(int index)
	{
		CheckEndlessArray();
		if (index < 0)
		{
			return 0;
		}
		if (mEndlessUnitAndScore.Length <= index)
		{
			return 0;
		}

		return mEndlessUnitAndScore[index] % 1000000;
	}
	public UnitId.ID GetEndlessUnitId(int index)
	{
		CheckEndlessArray();
		if (index < 0)
		{
			return UnitId.ID.ZERO;
		}
		if (mEndlessUnitAndScore.Length <= index)
		{
			return UnitId.ID.ZERO;
		}
		int id = mEndlessUnitAndScore[index] / 1000000;
		return (UnitId.ID)id;
	}
	public string GetEndlessPlayerName(int index)
	{
		CheckEndlessArray();
		if (index < 0)
		{
			return string.Empty;
		}
		if (mEndlessName.Length <= index)
		{
			return string.Empty;
		}
		return mEndlessName[index];
	}

	/// <summary>
	/// エンドレスランキングデータの検査
	/// </summary>
	private void CheckEndlessArray()
	{
		// Pads the endless arrays to MAX_RANKING_SAVE_NUM in the same way as CheckArcadeArray.
		var length = GameConst.MAX_RANKING_SAVE_NUM;
		if (mEndlessUnitAndScore == null)
		{
			mEndlessUnitAndScore = new int[length];
			for (int i = 0; i < length; i++)
			{
				mEndlessUnitAndScore[i] = 0;
			}
		}
		else if (mEndlessUnitAndScore.Length < length)
		{
			int[] tmpArray = new int[length];
			for (int i = 0; i < length; i++)
			{
				tmpArray[i] = 0;
			}
			for (int i = 0; i < mEndlessUnitAndScore.Length; i++)
			{
				tmpArray[i] = mEndlessUnitAndScore[i];
			}
			mEndlessUnitAndScore = tmpArray;
		}

		if (mEndlessName == null)
		{
			mEndlessName = new string[length];
			for (int i = 0; i < length; i++)
			{
				mEndlessName[i] = string.Empty;
			}
		}
		else if (mEndlessName.Length < length)
		{
			string[] tmpArray = new string[length];
			for (int i = 0; i < length; i++)
			{
				tmpArray[i] = string.Empty;
			}
			for (int i = 0; i < mEndlessName.Length; i++)
			{
				tmpArray[i] = mEndlessName[i];
			}
			mEndlessName = tmpArray;
		}
	}

	// ユニットごとのアーケードベストスコアの更新
	public bool UpdateArcadeBestScore(UnitId.ID unitId, int score)
	{
		// 点数が１満たないものはbest扱いしない
		if (score < 1)
		{
			return false;
		}

		// The index is the raw unit ID, which is why the array is sized to UnitId.ID.NUM.
		CheckArcadeBestArray();
		int index = (int)unitId;
		// Only a strictly greater score counts; an equal score returns false and changes nothing.
		if ( mArcadeBestScore[index] < score )
		{
			mArcadeBestScore[index] = score;
			return true;
		}
		return false;
	}
	
	// ユニットごとのアーケードベストスコアの取得
	public int GetArcadeBestScore(UnitId.ID unitId)
	{
		CheckArcadeBestArray();
		int index = (int)unitId;
		// 0 means the unit has no recorded arcade best.
		return mArcadeBestScore[index];
	}

	/// <summary>
	/// ユニットごとのアーケードベストスコアの検査
	/// </summary>
	private void CheckArcadeBestArray()
	{
		// Sizing by UnitId.ID.NUM means that adding unit IDs pads older saves with zero bests.
		var length = (int)UnitId.ID.NUM;
		if (mArcadeBestScore == null)
		{
			mArcadeBestScore = new int[length];
			for (int i = 0; i < length; i++)
			{
				mArcadeBestScore[i] = 0;
			}
		}
		else if (mArcadeBestScore.Length < length)
		{
			int[] tmpArray = new int[length];
			for (int i = 0; i < length; i++)
			{
				tmpArray[i] = 0;
			}
			for (int i = 0; i < mArcadeBestScore.Length; i++)
			{
				tmpArray[i] = mArcadeBestScore[i];
			}
			mArcadeBestScore = tmpArray;
		}
	}

	// ユニットごとの無限ベストスコアの更新
	public bool UpdateEndlessBestScore(UnitId.ID unitId, int score)
	{
		// 点数が１満たないものはbest扱いしない
		if (score < 1)
		{
			return false;
		}

		CheckEndlessBestArray();
		int index = (int)unitId;
		// Uses the same strictly-greater rule as the arcade best.
		if (mEndlessBestScore[index] < score)
		{
			mEndlessBestScore[index] = score;
			return true;
		}
		return false;
	}
	
	// ユニットごとの無限ベストスコアの取得
	public int GetEndlessBestScore(UnitId.ID unitId)
	{
		CheckEndlessBestArray();
		int index = (int)unitId;
		return mEndlessBestScore[index];
	}

	/// <summary>
	/// ユニットごとの無限ベストスコアの検査
	/// </summary>
	private void CheckEndlessBestArray()
	{
		var length = (int)UnitId.ID.NUM;
		if (mEndlessBestScore == null)
		{
			mEndlessBestScore = new int[length];
			for (int i = 0; i < length; i++)
			{
				mEndlessBestScore[i] = 0;
			}
		}
		else if (mEndlessBestScore.Length < length)
		{
			int[] tmpArray = new int[length];
			for (int i = 0; i < length; i++)
			{
				tmpArray[i] = 0;
			}
			for (int i = 0; i < mEndlessBestScore.Length; i++)
			{
				tmpArray[i] = mEndlessBestScore[i];
			}
			mEndlessBestScore = tmpArray;
		}
	}

	/// <summary>
	/// 特定のユニットをアーケードモードで使えるかどうかのチェック
	/// </summary>
	public bool CheckUnlock(UnitId.ID id)
	{
		// UnitLockMaster gives the unit whose arcade best unlocks id; ZERO marks a unit that is
		// always available.
		UnitId.ID tmpId = UnitLockMaster.GetKeyUnit(id);
		if ( tmpId == UnitId.ID.ZERO )
		{
			// 基本ユニットはそのまま表示
			return true;
		}
		// Any positive arcade best for the key unit unlocks id; the endless bests are not checked.
		int arcadeBest = GetArcadeBestScore(tmpId);
		if ( arcadeBest > 0 )
		{
			// 一度でもスコアにランクイン出来れば使える
			return true;
		}
		return false;
	}
}
