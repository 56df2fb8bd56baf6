/*
 * Settings and results kept in memory and reached through Global: the selected mode, each player's
 * unit and CPU flag, input options, ranking results, versus win counts and a list of playable
 * units. InitShareData sets every field to its default, and the constructor calls it.
 * GetPlayableRandomUnit builds the list from the ranking unlock state on first use, and
 * ResetPlayableUnitList forces a rebuild.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 共有データ
/// </summary>
public class ShareData
{
	// ゲームモードのID
	public GameModeId.ID mGameMode;
	// ユニットID１Ｐ
	public UnitId.ID mUnitId1P;
	// ユニットID２Ｐ
	public UnitId.ID mUnitId2P;
	// １Ｐがコンピュータが動かすかどうか
	public bool mUnit1CpuFlg;
	// ２Ｐがコンピュータが動かすかどうか
	public bool mUnit2CpuFlg;
	// スリングのキーを反転させるか
	public bool mReverseInput1P;
	public bool mReverseInput2P;
	// スリングの伸ばせる最大の距離
	public int mSlingRange1P;
	public int mSlingRange2P;
	// アーケードモードでのお気に入りキャラの対象スコアの
	// 配列の中の順位：記録に挑戦してない場合は-1
	// 配列の中の０はランクインしていることを表すので初期化する際は-1で記述すること
	public int mRankingInsertIndex;
	// ランキング対象外の総合得点
	public UnitId.ID mUnrankedUnitId;
	public int mUnrankedScore;
	// 対戦モードでの勝利数
	public int mVsWinNum1P;
	public int mVsWinNum2P;
	// お気に入りキャラ獲得の候補キャラクタを抽選して、スコアのランキングが何番目に入ったかを調べるようにするか
	public UnitId.ID mUnlockTargetUnitId;
	// プレイ可能なユニットリスト
	public List<UnitId.ID> mPlayableUnitList;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ShareData()
	{
		InitShareData();
	}

	/// <summary>
	/// 共有データの初期化
	/// </summary>
	public void InitShareData()
	{
		mGameMode = GameModeId.ID.TUTORIAL;
		mUnitId1P = UnitId.ID.KNIGHT;
		mUnitId2P = UnitId.ID.KNIGHT;
		mUnit1CpuFlg = false;
		mUnit2CpuFlg = false;
		mReverseInput1P = false;
		mReverseInput2P = false;
		mSlingRange1P = 5;
		mSlingRange2P = 5;
		// -1 means no rank, because 0 is a valid first-place index.
		mRankingInsertIndex = -1;
		mUnrankedUnitId = UnitId.ID.ZERO;
		mUnrankedScore = 0;
		mVsWinNum1P = 0;
		mVsWinNum2P = 0;
		mUnlockTargetUnitId = UnitId.ID.KNIGHT;
		mPlayableUnitList = null;
	}

	public void ResetPlayableUnitList()
	{
		mPlayableUnitList = null;
	}
	public UnitId.ID GetPlayableRandomUnit(UnitId.ID currentUnit)
	{
		if (mPlayableUnitList == null)
		{
			// 初めて使う時にリストを編集しておく
			mPlayableUnitList = new List<UnitId.ID>();
			// The loop starts at KNIGHT, so IDs before it are never offered.
			for (int i = (int)UnitId.ID.KNIGHT; i < (int)UnitId.ID.NUM; i++)
			{
				// ３番目が最初のユニット（初期設定ユニット以外はロック解除条件がある）
				UnitId.ID id = (UnitId.ID)i;
				// Unlock state is read only when the list is built; units unlocked later appear
				// only after ResetPlayableUnitList.
				if (Global.Instance.GetRankingSD().CheckUnlock(id))
				{
					mPlayableUnitList.Add(id);
				}
			}
		}

		// 本当は”現在のユニット==次のユニット”を認めても良いのだけど
		// せっかくなので同じにならないようにしておく
		UnitId.ID ret = currentUnit;
		// Up to three draws try to avoid repeating currentUnit; if all three match, it is returned
		// anyway. The list must not be empty, since each draw indexes into it.
		for (int i = 0; i < 3; i++)
		{
			ret = mPlayableUnitList[RandomManager.Instance.GetIntRand(0, mPlayableUnitList.Count)];
			if ( ret != currentUnit )
			{
				break;
			}
		}
		return ret;
	}
}
