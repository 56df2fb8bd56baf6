/*
 * Serializable system settings and totals: play time, the ad display setting, input defaults, each
 * player's last selected unit and the volume levels. InitSystemSaveData writes the defaults, and
 * the unit IDs are stored as ints that the getters cast back.
 */
using UnityEngine;

/// <summary>
/// システム関連で保存するデータ
/// シリアライズする
/// </summary>
[System.Serializable()]
public class SystemSaveData
{
	public int mTotalPlayTime;			// 総プレイ時間
	public int mAdEnableValue;			// 広告の表示設定（1なら非表示）
	public bool mReverseInputFlg;		// スリングの左右を反転させるかどうか
	public int mSlingRange;				// スリングの伸ばせる限界
	public int mLastSelectUnit1P;		// １Ｐが最後に選択したユニット
	public int mLastSelectUnit2P;		// ２Ｐが最後に選択したユニット
	public int mVolumeBgm;              // BGM音量
	public int mVolumeSe;				// SE音量

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void InitSystemSaveData()
	{
		mTotalPlayTime = 0;
		mAdEnableValue = 0;
		mReverseInputFlg = false;
		mSlingRange = 5;
		mLastSelectUnit1P = (int)UnitId.ID.KNIGHT;
		mLastSelectUnit2P = mLastSelectUnit1P;
		mVolumeBgm = GameConst.DEFAULT_BGM_VOLUME;
		mVolumeSe = GameConst.DEFAULT_SE_VOLUME;
	}

	// 総プレイ時間の追加
	public void AddTotalPlayTime( int sec )
	{
		mTotalPlayTime += sec;
		// Total play time is capped at 999999999 seconds.
		if ( mTotalPlayTime > 999999999 )
		{
			mTotalPlayTime = 999999999;
		}
	}

	// 広告設定
	public bool IsEnableAd()
	{
		// Only the value 1 hides ads; 0 from a fresh init and 2 from SetAdEnableFlg(true) both
		// count as enabled.
		return (mAdEnableValue != 1);
	}
	public void SetAdEnableFlg(bool flg)
	{
		mAdEnableValue = flg ? 2 : 1;
	}
	public void SetLastSelectUnit(UnitId.ID id, bool is1p)
	{
		if (is1p)
		{
			mLastSelectUnit1P = (int)id;
		}
		else
		{
			mLastSelectUnit2P = (int)id;
		}
	}
	public UnitId.ID GetLastSelectUnit(bool is1p)
	{
		if (is1p)
		{
			return (UnitId.ID)mLastSelectUnit1P;
		}
		// Any request that is not for 1P returns the 2P value.
		return (UnitId.ID)mLastSelectUnit2P;
	}
}
