/*
 * Boot entry. It forces full screen and 60 fps, then copies the saved sling range, reverse-input
 * flag and last-chosen units into shared data for both players. Then it sends new players, with
 * under a minute of play, to the tutorial scene, and everyone else to the title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// タイトル前画面マネージャクラス
/// </summary>
public class PreTitleSceneManager : MonoBehaviour {
	/// <summary>
	/// 起動時
	/// </summary>
	void Start() {
		Screen.fullScreen = true;
		Application.targetFrameRate = 60;

		// 各プレイヤーの初期機体をシステムデータから取得しておく
		Global.Instance.GetShareData().mSlingRange1P	= Global.Instance.GetSystemSD().mSlingRange;
		// Both players start with the same saved sling range and reverse flag; only the units are
		// stored per side.
		Global.Instance.GetShareData().mSlingRange2P	= Global.Instance.GetSystemSD().mSlingRange;
		Global.Instance.GetShareData().mReverseInput1P	= Global.Instance.GetSystemSD().mReverseInputFlg;
		Global.Instance.GetShareData().mReverseInput2P	= Global.Instance.GetSystemSD().mReverseInputFlg;
		// true reads the 1P unit and false reads the 2P unit.
		Global.Instance.GetShareData().mUnitId1P		= Global.Instance.GetSystemSD().GetLastSelectUnit( true );
		Global.Instance.GetShareData().mUnitId2P		= Global.Instance.GetSystemSD().GetLastSelectUnit( false );

		// Play time is in seconds, so 59 loads FirstPlayScene and 60 loads TitleScene.
		if( Global.Instance.GetSystemSD().mTotalPlayTime < 60 ) {
			// １分以上プレイしていなければ、チュートリアル画面に飛ばす
			SceneManager.LoadScene( "FirstPlayScene" );
		}
		else {
			// 通常のタイトル画面
			SceneManager.LoadScene( "TitleScene" );
		}
	}
};
