/*
 * Builds a ranking screen for either arcade or endless mode from saved ranking data, and lets the
 * player share a screenshot of it. Each init method reads the same global state: the ranking save
 * data for scores, units and names, and the share data for the row to highlight and for a score
 * that missed the list. Rows are made through CreateRankLine, stacked under LINE_GROUP and
 * collected in LIST_RANK_LINE. The share button starts a coroutine that captures the screen, waits
 * for the file, then hands text and image path to SocialConnector.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using SocialConnector;

/// <summary>
/// ランキング盤面
/// </summary>
public class RankingBoard : MonoBehaviour {
	/// <summary>
	/// カーテン
	/// </summary>
	public SceneChangeCurtain CURTAIN;

	/// <summary>
	/// 行プレハブ
	/// </summary>
	public GameObject PREFAB_RANK_LINE;

	/// <summary>
	/// タイトルビットマップ
	/// </summary>
	public BitmapFont BF_TITLE;

	/// <summary>
	/// 親となる行のグループ
	/// </summary>
	public GameObject LINE_GROUP;

	/// <summary>
	/// 行ボードのリスト
	/// </summary>
	public List<RankingLineBoard> LIST_RANK_LINE;

	/// <summary>
	/// 未ランクの行
	/// </summary>
	public RankingLineBoard UNRANKED_LINE;

	/// <summary>
	/// ボタンツイート
	/// </summary>
	public Button BTN_TWEET;

	/// <summary>
	/// アーケードランキング盤情報初期化
	/// </summary>
	public void InitArcadeRankingBoard() {
		bool bIsEnglish = Global.Instance.IsEnglish();

		// ビットマップ
		BF_TITLE.UpdateString(bIsEnglish ? "- ARCADE RANKING -" : "- ｱｰｹｰﾄﾞ ﾗﾝｷﾝｸﾞ -");

		// 生成
		for(int i=0; i<GameConst.MAX_RANKING_SAVE_NUM; ++i) {
			// One row is made for every save slot, including empty ones, so LIST_RANK_LINE always
			// gets MAX_RANKING_SAVE_NUM entries per call.
			RankingLineBoard lineBoard = this.CreateRankLine();

			// Rows step down 17 units each, so slot 0 sits at y 0 and slot 2 at y -34.
			MyGameobjectUtil.SetLocalPositionXY(lineBoard.gameObject, 0.0f, -(i * 17));

			// スコア
			int score = Global.Instance.GetRankingSD().GetArcadeScore(i);

			// A zero score marks an empty slot; its row stays in place but hidden.
			if(score != 0) {
				lineBoard.gameObject.SetActive(true);

				// The displayed rank is one-based (slot 0 shows rank 1); the row whose slot equals
				// mRankingInsertIndex gets the highlight flag.
				lineBoard.InitRankingLine(i + 1,
					score,
					Global.Instance.GetRankingSD().GetArcadeUnitId(i),
					Global.Instance.GetRankingSD().GetArcadePlayerName(i),
					(i == Global.Instance.GetShareData().mRankingInsertIndex));
			}
			else {
				lineBoard.gameObject.SetActive(false);
			}

			this.LIST_RANK_LINE.Add(lineBoard);
		}

		// 未ランク
		if(Global.Instance.GetShareData().mUnrankedUnitId != UnitId.ID.ZERO) {
			UNRANKED_LINE.gameObject.SetActive(true);
			this.UNRANKED_LINE.InitRankingLine(0,
				Global.Instance.GetShareData().mUnrankedScore,
				Global.Instance.GetShareData().mUnrankedUnitId,
				Global.Instance.GetRankingSD().mPlayerName,
				true);
		}
		else {
			UNRANKED_LINE.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// エンドレスランキング盤情報初期化
	/// </summary>
	public void InitEndlessRankingBoard() {
		bool bIsEnglish = Global.Instance.IsEnglish();

		// ビットマップ
		BF_TITLE.UpdateString(bIsEnglish ? "- ENDLESS RANKING -" : "- ｴﾝﾄﾞﾚｽ ﾗﾝｷﾝｸﾞ -");

		// 生成
		for(int i=0; i<GameConst.MAX_RANKING_SAVE_NUM; ++i) {
			// Same layout rules as the arcade board, reading the endless tables instead.
			RankingLineBoard lineBoard = this.CreateRankLine();

			MyGameobjectUtil.SetLocalPositionXY(lineBoard.gameObject, 0.0f, -(i * 17));

			// スコア
			int score = Global.Instance.GetRankingSD().GetEndlessScore(i);

			if(score != 0) {
				lineBoard.gameObject.SetActive(true);

				lineBoard.InitRankingLine(i + 1,
					score,
					Global.Instance.GetRankingSD().GetEndlessUnitId(i),
					Global.Instance.GetRankingSD().GetEndlessPlayerName(i),
					(i == Global.Instance.GetShareData().mRankingInsertIndex));
			}
			else {
				lineBoard.gameObject.SetActive(false);
			}

			this.LIST_RANK_LINE.Add(lineBoard);
		}

		// 未ランク
		if(Global.Instance.GetShareData().mUnrankedUnitId != UnitId.ID.ZERO) {
			UNRANKED_LINE.gameObject.SetActive(true);
			this.UNRANKED_LINE.InitRankingLine(0,
				Global.Instance.GetShareData().mUnrankedScore,
				Global.Instance.GetShareData().mUnrankedUnitId,
				Global.Instance.GetRankingSD().mPlayerName,
				true);
		}
		else {
			UNRANKED_LINE.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// ボタンツイート
	/// </summary>
	public void BtnTweet() {
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		StartCoroutine(Tweet());
	}

	private IEnumerator Tweet() {
		// Disabling the button stops a second capture and share from starting while this coroutine
		// is still running.
		this.BTN_TWEET.interactable = false;

		string fileName = "slingfighter_ss.png";

		string filePath = Application.persistentDataPath + "/" + fileName;

		// スクリーンショット
		ScreenCapture.CaptureScreenshot(fileName);

		// 待機
		for(int i=0; i<GameConst.SS_WAIT_COUNT; ++i) {
			// The first 5 frames are always waited out, then the file is polled each frame for up
			// to SS_WAIT_COUNT frames in all. If it never appears, sharing still goes ahead with
			// the same path.
			if(i < 5) {
				yield return null;
			}
			else {
				if(File.Exists(filePath)) {
					break;
				}

				yield return null;
			}
		}

		// ツイート
		string text = "#SlingFighter ";

		if(!Global.Instance.IsEnglish()) {
			text += "#スリングファイター ";
		}

		// The button is only enabled again after Share returns.
		SocialConnector.SocialConnector.Share(text,
			"https://download.example/slingfighter",
			filePath);

		this.BTN_TWEET.interactable = true;
	}

	/// <summary>
	/// ランキングの行生成
	/// </summary>
	private RankingLineBoard CreateRankLine() {
		// 生成
		GameObject go = GameObject.Instantiate(this.PREFAB_RANK_LINE, Vector3.zero, Quaternion.identity);
		// SetParent keeps the world transform by default, so the local position and scale are
		// reset afterwards to place the row relative to LINE_GROUP.
		go.transform.SetParent(this.LINE_GROUP.transform);

		// 初期化
		MyGameobjectUtil.SetLocalPositionXY(go, 0.0f, 0.0f);
		MyGameobjectUtil.SetLocalScale(go, 1.0f, 1.0f, 1.0f);

		// The prefab must carry a RankingLineBoard; otherwise this returns null and the init loops
		// fail on first use.
		return go.GetComponent<RankingLineBoard>();
	}
}
