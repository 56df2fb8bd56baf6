/*
 * Shows the ranking for the current game mode. The background is tinted by that mode's theme, and
 * the board is built for either arcade or endless. Back, by button or key, returns to the select
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// ランキング画面マネージャクラス
/// </summary>
public class RankingSceneManager : BaseSceneManager {

	public SceneChangeCurtain	CURTAIN;		// シーン切り替えカーテン
	public Image				IMG_BACKGROUND;	// 背景画像

	public RankingBoard 		RANKING_BOARD;	// ランキングボード

	/// <summary>
	/// サブ・起動時初期化
	/// </summary>
	protected override void SubAwake() {
		base.SubAwake();

		IMG_BACKGROUND.color = ColorMaster.GetThemeColor( Global.Instance.GetShareData().mGameMode, true );

		// Only arcade and endless set up the board; any other mode leaves it as the scene loaded
		// it.
		switch( Global.Instance.GetShareData().mGameMode ) {
		case GameModeId.ID.ARCADE:
			RANKING_BOARD.InitArcadeRankingBoard();
			break;
		case GameModeId.ID.ENDLESS:
			RANKING_BOARD.InitEndlessRankingBoard();
			break;
		}
	}

	/// <summary>
	/// サブ・開始時初期化
	/// </summary>
	protected override void SubStart() {
		base.SubStart();

		// カーテンを開く
		CURTAIN.OpenCurtain();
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
		// The back key goes the same way as the back button.
		BtnBack();
	}

	/// <summary>
	/// ボタン押下：戻る
	/// </summary>
	public void BtnBack() {
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );

		// Returns to SelectScene rather than the title, passing false as the first curtain
		// argument.
		CURTAIN.CloseCurtain( false, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "SelectScene" );
	}

};
