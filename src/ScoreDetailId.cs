/*
 * Lists the score detail categories with their display labels and their weights in the arcade
 * total. The enum order is also the index into the PlaySaveData score array, so reordering it
 * changes how saved arrays are read.
 */
using UnityEngine;

/// <summary>
/// 得点詳細のID
/// </summary>
public class ScoreDetailId
{
	public enum ID
	{
		MAX_COMBO = 0,		// 最大コンボ		５
		LIFE_BONUS,			// ライフボーナス	１
		TIME_BONUS,			// タイムボーナス	１
		COIN,				// コイン			２
		CONTINUE,			// 体力回復			－２０
		NUM,
	}

	/// <summary>
	/// ラベルの文字列
	/// </summary>
	public static string GetLabelStr(ID id)
	{
		switch (id)
		{
			case ID.MAX_COMBO:
				return "MAXCOMBO";
			case ID.LIFE_BONUS:
				return "LIFEBONUS";
			case ID.TIME_BONUS:
				return "TIMEBONUS";
			case ID.COIN:
				return "COIN";
			case ID.CONTINUE:
				return "CONTINUE";
			default:
				break;
		}
		return string.Empty;
	}

	/// <summary>
	/// 得点を計算する時の倍率
	/// </summary>
	public static int GetPointRatio(ID id)
	{
		switch (id)
		{
			case ID.MAX_COMBO:
				return 5;
			case ID.LIFE_BONUS:
				return 1;
			case ID.TIME_BONUS:
				return 1;
			case ID.COIN:
				return 2;
			case ID.CONTINUE:
				// Negative weight: each continue takes 20 points off the arcade total.
				return -20;
			default:
				break;
		}
		return 0;
	}
}
