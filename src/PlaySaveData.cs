/*
 * Serializable state for one run: a random seed, the game mode stored as an int, the endless round
 * counter and an array of score detail values indexed by ScoreDetailId. The array is created when
 * first read, and InitPlaySaveData discards it. CalcTotalScore combines the array with the
 * ScoreDetailId weights for arcade mode, or uses the round count for endless mode.
 */
using UnityEngine;

/// <summary>
/// プレイ時に保存するデータ
/// シリアライズする
/// </summary>
[System.Serializable()]
public class PlaySaveData
{
	// 乱数のシード値
	public int mRandomSeed;

	// ゲームモードのID
	public int mGameMode;

	// ラウンドの値（※エンドレス用）
	public int mRoundNum;

	// 得点詳細
	public int[] mScoreDetailArray;

	/// <summary>
	/// ゲームモードのIDを取得
	/// </summary>
	public GameModeId.ID GetGameMode()
	{
		return (GameModeId.ID)mGameMode;
	}
	/// <summary>
	/// 得点詳細の取得
	/// </summary>
	public int GetScoreDetailValue(ScoreDetailId.ID id)
	{
		// This makes sure the array exists before indexing; an id outside 0 to NUM-1 still throws.
		CheckScoreDetailArray();
		int index = (int)id;
		return mScoreDetailArray[index];
	}

	/// <summary>
	/// 得点詳細の編集
	/// </summary>
	public bool UpdateScoreDetailValue(ScoreDetailId.ID id, int value)
	{
		int current = GetScoreDetailValue(id);
		// Returns true only when the stored value actually changes.
		if (current != value)
		{
			int index = (int)id;
			mScoreDetailArray[index] = value;
			return true;
		}
		return false;
	}
	public void AddScoreDetailValue(ScoreDetailId.ID id, int addValue)
	{
		int current = GetScoreDetailValue(id);
		int value = current + addValue;
		// Only the upper end is capped, at GameConst.MAX_SCORE_VALUE; a negative addValue can take
		// the value below zero.
		if (value > GameConst.MAX_SCORE_VALUE)
		{
			value = GameConst.MAX_SCORE_VALUE;
		}
		UpdateScoreDetailValue(id, value);
	}

	//----------------------------------------
	// 得点詳細の境界値チェック
	//----------------------------------------
	private void CheckScoreDetailArray()
	{
		var length = (int)ScoreDetailId.ID.NUM;
		if (mScoreDetailArray == null)
		{
			mScoreDetailArray = new int[length];
			for (int i = 0; i < length; i++)
			{
				mScoreDetailArray[i] = 0;
			}
		}
		else if (mScoreDetailArray.Length < length)
		{
			// new int[]で生成した時点では０が入っているので
			// NUMの値が増えることが確定しない限りは
			// 処理を記述する必要はない。
		}
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void InitPlaySaveData(GameModeId.ID mode)
	{
		// The seed is drawn by RandomManager between these two bounds.
		mRandomSeed = RandomManager.Instance.GetIntRand( 100000000, 1000000000 );
		mGameMode = ( int )mode;
		mRoundNum = 1;

		// Null makes CheckScoreDetailArray build a fresh zeroed array on the next access.
		mScoreDetailArray = null;
	}

	/// <summary>
	/// 総合得点を計算
	/// </summary>
	public int CalcTotalScore()
	{
		int ret = 0;
		switch (GetGameMode())
		{
			case GameModeId.ID.ARCADE:
				{
					// 得点 = Σ(１詳細得点 × 個別倍率)
					for (int i = 0; i < (int)ScoreDetailId.ID.NUM; i++)
					{
						ScoreDetailId.ID id = (ScoreDetailId.ID)i;
						int ratio = ScoreDetailId.GetPointRatio(id);
						int value = GetScoreDetailValue(id);
						// Example: max combo 10, 5 coins and one continue give 10×5 + 5×2 − 20 =
						// 40, plus the life and time bonuses at weight 1.
						ret += ratio * value;
					}
				}
				break;
			// Endless mode scores the rounds cleared; mRoundNum starts at 1, so reaching round 4
			// scores 3.
			case GameModeId.ID.ENDLESS:
				{
					// 得点 = ラウンド数
					ret = mRoundNum - 1;
				}
				break;
			default:
				break;
		}

		// 最小は０以上
		if (ret < 0)
		{
			// This clamp keeps large continue penalties, or a round count below 1, from giving a
			// negative total.
			ret = 0;
		}
		return ret;
	}
}
