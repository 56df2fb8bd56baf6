/*
 * Unit selection for the chosen mode. At start it restores both panels from shared data, shows the
 * second panel only in VS and the info panel otherwise, opens the curtain and starts the select
 * BGM. GoBattle writes the choices to shared and saved data, resets the play data for the mode and
 * goes to battle. Back and ranking also keep the panel choices in shared data before leaving, so
 * returning here restores them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// セレクト画面マネージャクラス
/// </summary>
public class SelectSceneManager : BaseSceneManager {

	public SceneChangeCurtain	CURTAIN;				// シーン切り替えカーテン

	public UnitSelectPanel		UNIT_SELECT_PANEL_1;	// 機体選択パネル１P
	public UnitSelectPanel		UNIT_SELECT_PANEL_2;	// 機体選択パネル２P

	public SelectInfoPanel		SELECT_INFO_PANEL;		// 選択情報パネル

	public UnityEngine.UI.Image IMG_BACKGROUND_TOP;		// 背景画像(上)
	public UnityEngine.UI.Image IMG_BACKGROUND_BOTTOM;	// 背景画像(下)

	/// <summary>
	/// サブ・開始時初期化
	/// </summary>
	protected override void SubStart() {
		base.SubStart();

		// The top half uses the light variant of the mode theme and the bottom half uses the other
		// variant.
		IMG_BACKGROUND_TOP.color	= ColorMaster.GetThemeColor( Global.Instance.GetShareData().mGameMode, true );
		IMG_BACKGROUND_BOTTOM.color	= ColorMaster.GetThemeColor( Global.Instance.GetShareData().mGameMode, false );

		// Both panels are set up even when panel 2 is hidden, because GoBattle and BtnBack still
		// read its unit id.
		UNIT_SELECT_PANEL_1.InitUnitSelectPanel( Global.Instance.GetShareData().mGameMode == GameModeId.ID.VS );
		UNIT_SELECT_PANEL_2.InitUnitSelectPanel( Global.Instance.GetShareData().mGameMode == GameModeId.ID.VS );
		UNIT_SELECT_PANEL_1.SelectUnit( Global.Instance.GetShareData().mUnitId1P, true );
		UNIT_SELECT_PANEL_2.SelectUnit( Global.Instance.GetShareData().mUnitId2P, true );
		// The trailing true matches the SelectUnit calls above.
		UNIT_SELECT_PANEL_1.SetCpuFlg( Global.Instance.GetShareData().mUnit1CpuFlg, true );
		UNIT_SELECT_PANEL_2.SetCpuFlg( Global.Instance.GetShareData().mUnit2CpuFlg, true );

		// Outside VS the second panel is hidden and the info panel takes its place.
		UNIT_SELECT_PANEL_2.gameObject.SetActive( Global.Instance.GetShareData().mGameMode == GameModeId.ID.VS );
		SELECT_INFO_PANEL.gameObject.SetActive( Global.Instance.GetShareData().mGameMode != GameModeId.ID.VS );

		// activeInHierarchy is also false when a parent is inactive, and in that case the info
		// panel is not set up.
		if( SELECT_INFO_PANEL.gameObject.activeInHierarchy ) {
			SELECT_INFO_PANEL.InitSelectInfoPanel( Global.Instance.GetShareData().mGameMode );
		}

		// カーテンを開く
		CURTAIN.OpenCurtain();

		AudioManager.Instance.PlayBgm( SoundId.ID.BGM_SELECT, true );
	}

	/// <summary>
	/// サブ・更新処理
	///  オーバーライド用
	/// </summary>
	protected override void SubUpdate( float deltaTime ) {
		base.SubUpdate( deltaTime );
	}

	/// <summary>
	/// サブ・戻るキー押下時の処理
	///  オーバーライド用
	/// </summary>
	protected override void SubBackKeyAction() {
		BtnBack();
	}

	/// <summary>
	/// ボタン押下：バトルへ行く
	/// </summary>
	public void GoBattle() {

		// ユニットを取得
		Global.Instance.GetShareData().mUnitId1P		= UNIT_SELECT_PANEL_1.GetUnitId();
		Global.Instance.GetShareData().mUnitId2P		= UNIT_SELECT_PANEL_2.GetUnitId();
		// 1P can be a CPU only in VS, while 2P is always a CPU outside VS. In arcade, for example,
		// 1P is false and 2P is true, whatever the panels show.
		Global.Instance.GetShareData().mUnit1CpuFlg		= ( UNIT_SELECT_PANEL_1.IsCpu() && Global.Instance.GetShareData().mGameMode == GameModeId.ID.VS );
		Global.Instance.GetShareData().mUnit2CpuFlg		= ( UNIT_SELECT_PANEL_2.IsCpu() || Global.Instance.GetShareData().mGameMode != GameModeId.ID.VS );

		// ユニットをシステムデータに保持
		Global.Instance.GetSystemSD().SetLastSelectUnit( Global.Instance.GetShareData().mUnitId1P, true );
		// Both units are stored as the last choice, which the boot scene reads on the next launch.
		Global.Instance.GetSystemSD().SetLastSelectUnit( Global.Instance.GetShareData().mUnitId2P, false );

		// システムデータのセーブ
		Global.Instance.SaveSystemSD();

		// プレイ用セーブデータを初期化
		Global.Instance.GetPlaySD().InitPlaySaveData( Global.Instance.GetShareData().mGameMode );

		// The start sound plays before the BGM stops.
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_GAME_START );
		AudioManager.Instance.StopBgm();

		// The play data has already been reset for this mode, so the battle scene starts from it.
		CURTAIN.CloseCurtain( true, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "BattleScene" );
	}

	/// <summary>
	/// ボタン押下：戻る
	/// </summary>
	public void BtnBack() {
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );

		// Only unit ids are kept when going back; CPU flags stay as they were in shared data.
		Global.Instance.GetShareData().mUnitId1P = UNIT_SELECT_PANEL_1.GetUnitId();
		Global.Instance.GetShareData().mUnitId2P = UNIT_SELECT_PANEL_2.GetUnitId();

		AudioManager.Instance.StopBgm();

		CURTAIN.CloseCurtain( false, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "TitleScene" );
	}

	/// <summary>
	/// ボタン押下：ランキング
	/// </summary>
	public void BtnRanking() {
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );

		// Keeps the panel choices so that returning from the ranking restores them.
		Global.Instance.GetShareData().mUnitId1P = UNIT_SELECT_PANEL_1.GetUnitId();
		Global.Instance.GetShareData().mUnitId2P = UNIT_SELECT_PANEL_2.GetUnitId();

		// ランキングのインデックスを初期化 入れ替えアニメーションを無効に
		Global.Instance.GetShareData().mRankingInsertIndex = -1;
		// Clears the unranked unit together with the -1 index, so the board has nothing to
		// highlight.
		Global.Instance.GetShareData().mUnrankedUnitId = UnitId.ID.ZERO;

		CURTAIN.CloseCurtain( true, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "RankingScene" );
	}

};
