/*
 * Holds one pending damage event. SetDamageInfo records an amount and raises the flag, IsDamaging
 * reports the flag, and InitDamageInfo clears both; the constructor also calls InitDamageInfo, so
 * a new instance starts with no damage.
 */
using UnityEngine;

/// <summary>
/// ダメージ情報データ
/// </summary>
public class DamageInfoData
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DamageInfoData()
	{
		InitDamageInfo();
	}

	//----------------------------------------
	// ダメージ情報を初期化
	//----------------------------------------
	public void InitDamageInfo()
	{
		mDamageFlg = false;
		mDamageValue = 0;
	}
	//----------------------------------------
	// １体へのダメージ情報をセット
	//----------------------------------------
	public void SetDamageInfo( int damage )
	{
		// The flag is kept apart from the value, so even a damage of zero counts as pending.
		mDamageFlg = true;
		mDamageValue = damage;
	}

	//----------------------------------------
	// ダメージ情報があるか確認
	//----------------------------------------
	public bool IsDamaging()
	{
		return mDamageFlg;
	}
	public bool					mDamageFlg;				//!< キャラクタに影響するフラグ
	public int					mDamageValue;			//!< キャラクタへのダメージ量
}
