using UnityEngine;


/// <summary>
/// 弾パラメータデータ
/// </summary>
public class BulletParamData
{	
	public	BulletId.ID		mBulletId;				//!< 弾ID
	public	int				mDamage;				//!< 弾ダメージ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public BulletParamData( BulletId.ID bulletId, int damage )
	{
		// Pairs a bullet id with its damage value.
		mBulletId = bulletId;
		mDamage = damage;
	}
}
