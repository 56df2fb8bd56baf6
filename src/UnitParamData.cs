/*
 * Plain parameter record for one playable unit: its ID, its names for files and for English and
 * Japanese, its rival unit, face image index, combat values, six status ratings and home field.
 * The constructor copies each of its sixteen arguments into the matching field in order. Call
 * sites must therefore pass them by position in exactly that order, because three string names in
 * a row and ten int values in a row can be swapped without a compile error.
 */
using UnityEngine;

/// <summary>
/// ユニットパラメータデータ
/// </summary>
public class UnitParamData
{	
	public	UnitId.ID		mUnitId;				//!< ユニットのID
	public	string			mNameFile;				//!< ユニットの名前（素材ファイル名用）
	public	string			mNameEng;				//!< ユニットの名前（英語）
	public	string			mNameJpn;				//!< ユニットの名前（日本語）
	public	UnitId.ID		mRivalId;				//!< ライバルのユニットID
	public	int				mFaceIndex;				//!< 顔画像のインデックス
	public	int				mMaxLife;				//!< 最大体力
	public	int				mAttackPower;			//!< 攻撃力
	public	int				mMaxJumpNum;			//!< 最大ジャンプ回数
	public	int				mStatusPower;			//!< パワー
	public	int				mStatusGuard;			//!< ガード
	public	int				mStatusRange;			//!< レンジ
	public	int				mStatusTrick;			//!< トリック
	public	int				mStatusSpeed;			//!< スピード
	public	int				mStatusJump;			//!< ジャンプ
	public	FieldId.ID		mHomeField;				//!< 地元フィールド
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public UnitParamData( UnitId.ID		unitId			,
						  string		nameFile		,
						  string		nameEng			,
						  string		nameJpn			,
						  UnitId.ID		rivalId			,
						  int			faceIndex		,
						  int			maxLife			,
						  int			attackPower		,
						  int			maxJumpNum		,
						  int			statusPower		,
						  int			statusGuard		,
						  int			statusRange		,
						  int			statusTrick		,
						  int			statusSpeed		,
						  int			statusJump		,
						  FieldId.ID	homeField		)
    {
		// All fields stay public and writable after construction, so other code can change a
		// unit's values later.
		mUnitId				= unitId			;
		mNameFile			= nameFile			;
		mNameEng			= nameEng			;
		mNameJpn			= nameJpn			;
		mRivalId			= rivalId			;
		mFaceIndex			= faceIndex			;
		mMaxLife			= maxLife			;
		mAttackPower		= attackPower		;
		mMaxJumpNum			= maxJumpNum		;
		mStatusPower		= statusPower		;
		mStatusGuard		= statusGuard		;
		mStatusRange		= statusRange		;
		mStatusTrick		= statusTrick		;
		mStatusSpeed		= statusSpeed		;
		mStatusJump			= statusJump		;
		mHomeField			= homeField			;
    }
}
