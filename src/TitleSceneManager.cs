/*
 * Title screen. It opens the curtain and shows the version, then shows either one start button or
 * separate arcade and endless buttons, depending on debug mode or the top arcade score. Each frame
 * it scrolls the background and drops ten unit sprites that squash and stretch as they fall. Mode
 * buttons store the mode in shared data and go to selection. The tutorial sets a fixed setup and
 * goes straight to battle, the option button opens the options scene, and the back key quits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// タイトル画面マネージャクラス
/// </summary>
public class TitleSceneManager : BaseSceneManager {
	/// <summary>
	/// At 30 units per second the background moves one 4-unit wrap span in about 0.13 s.
	/// </summary>
	private const float		SCROLL_SPEED		= 30f;	// 背景の1秒のスクロール幅
	/// <summary>
	/// All falling units use this one speed.
	/// </summary>
	private const float		UNIT_FALL_SPEED_MIN	= 60f;	// 落ちてくる機体のスクロール速度（最低値）
	/// <summary>
	/// Fall span from 240 to -240 is 480 units, so at 60 per second one fall takes 8 seconds.
	/// </summary>
	private const float		UNIT_POS_Y_TOP		= 240;	// 機体の画面内上端となるY座標
	private const float		UNIT_POS_Y_BOTTOM	= -240;	// 機体の画面内下端となるY座標

	public SceneChangeCurtain	CURTAIN;				// シーン切り替えカーテン
	public Image				IMG_BACKGROUND;			// 背景画像
	public Image				IMG_TITLE_LOGO;			// タイトルロゴ
	public BitmapFont			BF_VERSION;				// バージョン表記

	// その他UI要素
	public GameObject			DEBUG_PANEL;	// デバッグパネル
	public GameObject			BTN_GAMESTART;	// ボタン：ゲームスタート
	public GameObject			BTN_ARCADE;		// ボタン：アーケード
	public GameObject			BTN_ENDLESS;	// ボタン：エンドレス
	/// <summary>
	/// Holds one image in the inspector; SubStart adds nine clones, making ten.
	/// </summary>
	public List<Image> 			LIST_IMG_UNIT;	// 落ちてくる機体リスト（最初の1体はインスペクタで設定）

	// 各リソース読み込み
	private Sprite[]			mSpriteArray;

	/// <summary>
	/// サブ・起動時初期化
	/// </summary>
	protected override void SubAwake() {
		base.SubAwake();

		DEBUG_PANEL.SetActive( false );
	}

	/// <summary>
	/// サブ・開始時初期化
	/// </summary>
	protected override void SubStart() {
		base.SubStart();

		// カーテンを開く
		CURTAIN.OpenCurtain();

		// バージョン表記
		BF_VERSION.UpdateString(GameConst.VERSION_CODE);

		// ゲーム開始ボタン
		bool		btnFlg				= ( Global.Instance.IsDebug() || Global.Instance.GetRankingSD().GetArcadeScore( 0 ) >= GameConst.ENDLESS_UNLOCK_THRESHOLD );
		BTN_GAMESTART.SetActive( !btnFlg );
		BTN_ARCADE.SetActive( btnFlg );
		BTN_ENDLESS.SetActive( btnFlg );

		// ランダム機体画像の初期化
		for( int i = 1; i < 10; ++i ) {
			// Clones copy image 0 before it is reset, then each clone gets its own random reset.
			GameObject		go	= GameObject.Instantiate( LIST_IMG_UNIT[0].gameObject, Vector3.zero, Quaternion.identity );
			go.transform.SetParent( LIST_IMG_UNIT[0].transform.parent );
			go.SetLocalPositionXY( 0f, 0f );
			go.SetLocalScale( 1f, 1f, 1f );
			Image	img	= go.GetComponent<Image>();
			// Clones alternate sides: even i starts left and odd i starts right.
			ResetFallUnit( img, ( i % 2 == 0 ) );
			// Staggers the starting heights 48 units apart, so i = 1 starts at 168 and i = 9 at
			// 552, and units above the 240 spawn line enter later.
			img.gameObject.SetLocalPositionY( 120 + i * 48 );
			LIST_IMG_UNIT.Add( img );
		}
		// The template unit goes on the left at height 120, the lowest of the ten.
		ResetFallUnit( LIST_IMG_UNIT[0], true );
		LIST_IMG_UNIT[0].gameObject.SetLocalPositionY( 120 );

		// BGM
		AudioManager.Instance.PlayBgm( SoundId.ID.BGM_TITLE, true );
	}

	/// <summary>
	/// サブ・更新処理
	///  オーバーライド用
	/// </summary>
	protected override void SubUpdate( float deltaTime ) {
		base.SubUpdate( deltaTime );

		// 背景スクロール
		Vector2			position	= IMG_BACKGROUND.transform.localPosition;
		// Loops the scroll. For example, y = 3.5 with a step of 1.0 gives 4.5, which wraps to 0.5.
		position.y	+= SCROLL_SPEED * deltaTime;
		if( position.y > 4f ) {
			position.y	-= 4f;
		}
		IMG_BACKGROUND.transform.localPosition	= position;

		// 落下する機体をスクロール
		float			sinW	= 1f;
		for( int i = 0; i < LIST_IMG_UNIT.Count; ++i ) {
			Image		img		= LIST_IMG_UNIT[i];
			position			= img.transform.localPosition;
			position.y			-= UNIT_FALL_SPEED_MIN * deltaTime;
			// Below -240 the unit is re-spawned at the top on the same side, judged by the sign of
			// x; ResetFallUnit sets the new position, so the moved position is dropped.
			if( position.y < UNIT_POS_Y_BOTTOM ) {
				ResetFallUnit( img, ( position.x < 0 ) );
			}
			else {
				img.transform.localPosition		= position;
			}
			// The wobble repeats every 20 units of height. Width and height change in opposite
			// directions by up to 7.5%, and units on the right are mirrored.
			sinW	= Mathf.Sin( 2 * Mathf.PI * position.y * 0.05f );
			img.gameObject.SetLocalScaleXY( ( 1f + 0.075f * sinW ) * ( position.x > 0 ? -1 : 1 ), ( 1f - 0.075f * sinW ) );
		}
	}

	/// <summary>
	/// サブ・戻るキー押下時の処理
	///  オーバーライド用
	/// </summary>
	protected override void SubBackKeyAction() {
		// On the title screen the back key exits the app.
		Application.Quit();
	}

	/// <summary>
	/// ボタン押下：アーケードモード
	/// </summary>
	public void BtnArcade() {
		BtnGoGame( GameModeId.ID.ARCADE );
	}

	/// <summary>
	/// ボタン押下：エンドレスモード
	/// </summary>
	public void BtnEndless() {
		BtnGoGame( GameModeId.ID.ENDLESS );
	}

	/// <summary>
	/// ボタン押下：VSモード
	/// </summary>
	public void BtnVs() {
		BtnGoGame( GameModeId.ID.VS );
	}

	/// <summary>
	/// ボタン押下：ゲームへ進む
	/// </summary>
	/// <param name="id">ゲームモードID</param>
	private void BtnGoGame( GameModeId.ID id ) {
		// ゲームモードを変更
		Global.Instance.GetShareData().mGameMode = id;

		// CPU使用フラグをオフに
		switch( id ) {
		// Only VS clears the CPU flags and win counts; for arcade and endless, SelectScene's
		// GoBattle sets the flags itself.
		case GameModeId.ID.VS:
			Global.Instance.GetShareData().mUnit1CpuFlg = false;
			Global.Instance.GetShareData().mUnit2CpuFlg = false;

			// 勝利数を初期化
			Global.Instance.GetShareData().mVsWinNum1P	= 0;
			Global.Instance.GetShareData().mVsWinNum2P	= 0;
			break;
		}

		AudioManager.Instance.StopBgm();
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_GAME_START );

		// Every mode goes to SelectScene first.
		CURTAIN.CloseCurtain( true, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "SelectScene" );
	}

	/// <summary>
	/// ボタン押下：チュートリアルモードへ進む
	/// </summary>
	public void BtnGoTutorial() {
		// The tutorial always uses this unit against a CPU 2P. The mode goes only into the play
		// data; mGameMode in shared data stays as it was.
		Global.Instance.GetShareData().mUnitId1P		= UnitId.ID.KNIGHT;
		Global.Instance.GetShareData().mUnit1CpuFlg		= false;
		Global.Instance.GetShareData().mUnit2CpuFlg		= true;

		// プレイ用セーブデータを初期化
		Global.Instance.GetPlaySD().InitPlaySaveData( GameModeId.ID.TUTORIAL );

		AudioManager.Instance.StopBgm();
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_GAME_START );

		CURTAIN.CloseCurtain( true, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "BattleScene" );
	}

	/// <summary>
	/// ボタン押下：オプション
	/// </summary>
	public void BtnGoOption() {
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );

		// Opening options passes false as the first curtain argument, the same as the back
		// buttons.
		CURTAIN.CloseCurtain( false, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "OptionScene" );
	}

	/// <summary>
	/// 落下する機体のリセット
	/// </summary>
	/// <param name="img">機体の画像インスタンス</param>
	/// <param name="leftSide">左寄せフラグ</param>
	private void ResetFallUnit( Image img, bool leftSide ) {
		// The distance from center is 5 to 75 units, negated on the left; for example, 30 becomes
		// -30.
		float	posX	= RandomManager.Instance.GetFloatRand( 5f, 75f ) * ( leftSide ? -1 : 1 );
		img.gameObject.SetLocalPositionXY( posX, UNIT_POS_Y_TOP );
		// The mirroring matches the sign rule that SubUpdate uses for its wobble scale.
		img.gameObject.SetLocalScaleX( ( leftSide ? 1 : -1 ) );
		img.gameObject.SetLocalEulerZ( RandomManager.Instance.GetFloatRand( -10f, 10f ) );
		// A random unit's face index chooses which pose sprite to show.
		UnitParamData	ups		= UnitParamMaster.GetParam( UnitId.GetRandomUnit() );
		img.sprite = GetPoseSprite( ups.mFaceIndex );
	}

	/// <summary>
	/// ポーズスプライトの取得
	/// </summary>
	/// <param name="index">機体データに指定されているポーズ番号</param>
	/// <returns>ポーズスプライト</returns>
	private Sprite GetPoseSprite( int index ) {
		// Loaded on first use and reused after that.
		if( mSpriteArray == null ) {
			mSpriteArray = Resources.LoadAll<Sprite>( "Sprites/unit_pose" );
		}
		// Any index outside the array falls back to sprite 3, so the sheet must hold at least four
		// sprites.
		if( index < 0 || index >= mSpriteArray.Length  ) {
			return mSpriteArray[ 3 ];
		}
		return mSpriteArray[ index ];
	}

};
