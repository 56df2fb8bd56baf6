/*
 * Builds and runs the options screen. On wake it sets every label to English or Japanese from the
 * global language flag and clones the first BGM and SE volume buttons into rows of ten. It also
 * fills the play-time and credit texts, and the play-time readout is refreshed once per second
 * after that. Volume and ad buttons are drawn from the system save data, so after that data
 * changes the matching Update method must run before the buttons show it. Leaving by the back
 * button or the back key saves the system data, then closes the curtain toward the title scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// オプションシーンマネージャクラス
/// </summary>
public class OptionSceneManager : BaseSceneManager {

	/// <summary>
	/// Horizontal gap between cloned volume buttons. Button n sits at the first button's x +
	/// 7*(n-1), so button 10 is 63 units to the right of button 1.
	/// </summary>
	private const float	BTN_POS_X_INTERVAL	= 7f;	// ボタンのX座標間隔
	/// <summary>
	/// Opacity for volume buttons above the saved level; buttons at or below it get full opacity 1.
	/// </summary>
	private const float BTN_DISABLE_OPACITY	= 0.25f;	// 無効化されているボタンの不透明度

	public SceneChangeCurtain	CURTAIN;				// シーン切り替えカーテン
	public Image				IMG_BACKGROUND;			// 背景画像

	// スクロールビュー
	public ScrollRect			SCROLL_VIEW;			// スクロールビュー

	public BitmapFont			BF_LABEL_VOLUME;		// ラベル：ボリューム
	public BitmapFont			BF_LABEL_BGM;			// ラベル：BGM
	public BitmapFont			BF_LABEL_SE;			// ラベル：SE
	/// <summary>
	/// Holds one button set in the inspector; SubAwake appends nine clones, so after wake index k
	/// holds the button for value k+1.
	/// </summary>
	public List<OptionVolumeButton>	LIST_BGM_BTN;		// BGM用ボタンセットリスト
	/// <summary>
	/// Built the same way as the BGM list, ending with values 1 to 10.
	/// </summary>
	public List<OptionVolumeButton>	LIST_SE_BTN;		// SE用ボタンセットリスト

	public BitmapFont			BF_LABEL_AD;			// ラベル：広告設定
	public Button				BTN_AD_ENABLE;			// ボタン：強制広告有効化
	public Button				BTN_AD_DISABLE;			// ボタン：強制広告破棄
	public BitmapFont			BF_BTN_LBL_AD_ENABLE;	// ボタンラベル：強制広告有効化
	public BitmapFont			BF_BTN_LBL_AD_DISABLE;	// ボタンラベル：強制広告破棄
	/// <summary>
	/// Status line under the ad buttons; UpdateAdButtons rewrites it each time the ad flag changes.
	/// </summary>
	public BitmapFont			BF_AD_INFO;				// ボタンラベル：広告設定情報

	public BitmapFont			BF_LABEL_FEEDBACK;			// ラベル：開発者へのフィードバック
	public BitmapFont			BF_BTN_LBL_FB_REVIEW;		// ボタンラベル：レビューに書き込む
	public BitmapFont			BF_BTN_LBL_FB_TWITTER;		// ボタンラベル：Twitterを見に行く
	public BitmapFont			BF_FEEDBACK_MESSAGE;		// ボタンラベル：フィードバックメッセージ

	public BitmapFont			BF_LABEL_TIME;			// ラベル：プレイ時間
	/// <summary>
	/// Total play time shown as hours, minutes and seconds; rewritten every second.
	/// </summary>
	public BitmapFont			BF_PLAY_TIME;			// プレイ時間

	public BitmapFont			BF_LABEL_CREDIT;			// ラベル：クレジット
	public BitmapFont			BF_BTN_LBL_MORE_GAMES;		// ボタンラベル：この開発者のほかのゲーム

	// その他UI要素
	public Text					TXT_CREDIT;			// テキスト：クレジット

	/// <summary>
	/// サブ・起動時初期化
	/// </summary>
	protected override void SubAwake() {
		// Base setup runs first, before any of this scene's UI is touched.
		base.SubAwake();

		// The background always uses the arcade theme color, whatever game mode is in the shared
		// data.
		IMG_BACKGROUND.color = ColorMaster.GetThemeColor(GameModeId.ID.ARCADE, true);

		// Read once here; each label below picks its English text or its Japanese half-width
		// katakana text from this flag.
		bool		isEnglish	= Global.Instance.IsEnglish();

		BF_LABEL_VOLUME.UpdateString( isEnglish ? "VOLUME" : "ﾎﾞﾘｭｰﾑ" );
		BF_LABEL_BGM.UpdateString( "BGM" );
		BF_LABEL_SE.UpdateString( "SE" );

		BF_LABEL_AD.UpdateString( isEnglish ? "MOVIE AD" : "ﾄﾞｳｶﾞ ｺｳｺｸ" );
		BF_BTN_LBL_AD_ENABLE.UpdateString( isEnglish ? "ENABLE" : "ﾂｶｳ" );
		// Labels that sit on buttons also get the button text color; plain headings keep their own
		// color.
		BF_BTN_LBL_AD_ENABLE.SetColor( ColorMaster.GetColor( ColorId.ID.BUTTON_TEXT ) );
		BF_BTN_LBL_AD_DISABLE.UpdateString( isEnglish ? "DISABLE" : "ﾂｶﾜﾅｲ" );
		BF_BTN_LBL_AD_DISABLE.SetColor( ColorMaster.GetColor( ColorId.ID.BUTTON_TEXT ) );

		BF_LABEL_FEEDBACK.UpdateString( isEnglish ? "FEEDBACK TO DEVELOPER" : "ｻｸｼｬｦ ｵｳｴﾝｽﾙ" );
		BF_BTN_LBL_FB_REVIEW.UpdateString( isEnglish ? "REVIEW" : "ﾚﾋﾞｭｰ" );
		BF_BTN_LBL_FB_REVIEW.SetColor( ColorMaster.GetColor( ColorId.ID.BUTTON_TEXT ) );
		BF_BTN_LBL_FB_TWITTER.UpdateString( "TWITTER" );
		BF_BTN_LBL_FB_TWITTER.SetColor( ColorMaster.GetColor( ColorId.ID.BUTTON_TEXT ) );
		BF_FEEDBACK_MESSAGE.UpdateString( isEnglish ? "TELL ME WHAT YOU THINK" : "ﾜﾀｼ ﾎﾒﾗﾚﾃ ﾉﾋﾞﾙﾀｲﾌﾟ ﾃﾞｽ" );

		BF_LABEL_TIME.UpdateString( isEnglish ? "TOTAL PLAY TIME" : "ﾌﾟﾚｰ ｼﾞｶﾝ" );

		BF_LABEL_CREDIT.UpdateString( isEnglish ? "CREDITS" : "ｸﾚｼﾞｯﾄ" );
		BF_BTN_LBL_MORE_GAMES.UpdateString( isEnglish ? "RALLATIA'S GAMES" : "ｻｸｼｬﾉ ﾎｶﾉ ｹﾞｰﾑ" );
		BF_BTN_LBL_MORE_GAMES.SetColor( ColorMaster.GetColor( ColorId.ID.BUTTON_TEXT ) );

		// The first button is the template. Clones for i = 2..10 get value i and sit at x +
		// 7*(i-1), so i = 4 lands 21 units right of the template.
		OptionVolumeButton		og	= this.LIST_BGM_BTN[0];
		for( int i = 2; i <= 10; ++i ) {
			// The clone is created at the origin and then moved, because its position is set
			// explicitly after reparenting.
			GameObject			gi	= GameObject.Instantiate( og.gameObject, Vector3.zero, Quaternion.identity );
			gi.transform.SetParent( og.transform.parent );
			gi.SetLocalPositionXY( og.transform.localPosition.x + BTN_POS_X_INTERVAL * (i-1), og.transform.localPosition.y );
			// SetParent keeps the world transform by default, which can change local scale, so the
			// scale is reset to 1.
			gi.SetLocalScaleXY( 1f, 1f );
			OptionVolumeButton	oi	= gi.GetComponent<OptionVolumeButton>();
			// The first argument marks the BGM row, and i is the volume level this button stands
			// for.
			oi.InitOptionVolumeButton( true, i );
			this.LIST_BGM_BTN.Add( oi );
		}
		// The template is given value 1 only after the clones exist, so each clone's value comes
		// from its own Init call.
		og.InitOptionVolumeButton( true, 1 );

		OptionVolumeButton		os	= this.LIST_SE_BTN[0];
		for( int i = 2; i <= 10; ++i ) {
			GameObject			gi	= GameObject.Instantiate( os.gameObject, Vector3.zero, Quaternion.identity );
			gi.transform.SetParent( os.transform.parent );
			gi.SetLocalPositionXY( os.transform.localPosition.x + BTN_POS_X_INTERVAL * (i-1), os.transform.localPosition.y );
			gi.SetLocalScaleXY( 1f, 1f );
			OptionVolumeButton	oi	= gi.GetComponent<OptionVolumeButton>();
			// The false argument marks these clones as the SE row.
			oi.InitOptionVolumeButton( false, i );
			this.LIST_SE_BTN.Add( oi );
		}
		os.InitOptionVolumeButton( false, 1 );

		// Texts are filled here so the first frame already shows them.
		UpdatePlayTime();
		UpdateCreditText();

		// ボタンの状態を更新
		UpdateBgmVolumeButtons();
		// The opacities match the saved volumes as soon as the screen appears.
		UpdateSeVolumeButtons();
		UpdateAdButtons();
	}

	/// <summary>
	/// サブ・開始時初期化
	/// </summary>
	protected override void SubStart() {
		base.SubStart();

		// 画面上部に表示しておく
		SCROLL_VIEW.verticalNormalizedPosition = 1f;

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
	/// サブ・1秒更新
	/// </summary>
	protected override void SubUpdateBySec() {
		// Re-reads the saved total on each one-second tick, so the readout follows any change made
		// while the screen is open.
		base.SubUpdateBySec ();

		// プレイ時間を更新
		UpdatePlayTime();
	}

	/// <summary>
	/// サブ・戻るキー押下時の処理
	///  オーバーライド用
	/// </summary>
	protected override void SubBackKeyAction() {
		// The back key goes the same way as the back button, including the save.
		BtnBack();
	}

	/// <summary>
	/// BGM用ボタンリストの状態を更新
	/// </summary>
	public void UpdateBgmVolumeButtons() {
		// A button is lit when its value is at or below the saved BGM volume. With volume 3,
		// buttons 1–3 get opacity 1 and buttons 4–10 get 0.25. A volume of 0 dims all ten.
		for( int i = 0; i < LIST_BGM_BTN.Count; ++i ) {
			LIST_BGM_BTN[i].SetButtonOpacity( LIST_BGM_BTN[i].GetValue() <= Global.Instance.GetSystemSD().mVolumeBgm ? 1f : BTN_DISABLE_OPACITY );
		}
	}

	/// <summary>
	/// SE用ボタンリストの状態を更新
	/// </summary>
	public void UpdateSeVolumeButtons() {
		// Same rule as the BGM row, compared against the saved SE volume.
		for( int i = 0; i < LIST_SE_BTN.Count; ++i ) {
			LIST_SE_BTN[i].SetButtonOpacity( LIST_SE_BTN[i].GetValue() <= Global.Instance.GetSystemSD().mVolumeSe ? 1f : BTN_DISABLE_OPACITY );
		}
	}

	/// <summary>
	/// ボタン押下：戻る
	/// </summary>
	public void BtnBack() {
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );

		// システムデータをセーブしておく
		Global.Instance.SaveSystemSD();

		// The curtain closes only after the save, so settings are already stored when the scene
		// changes to the title.
		CURTAIN.CloseCurtain( true, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "TitleScene" );
	}

	/// <summary>
	/// ボタン押下：もっとゲームを見る
	/// </summary>
	public void BtnMoreGame() {
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );

		// Opens an external page; the scene stays as it is.
		Application.OpenURL( "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID" );
	}

	/// <summary>
	/// ボタン押下：広告設定有効フラグの切り替え
	/// </summary>
	/// <param name="enable">true:有効化 false:無効化</param>
	public void BtnSetAdFlg( bool enable ) {
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );

		// Changes only the in-memory system data; it is written to storage when BtnBack saves.
		Global.Instance.GetSystemSD ().SetAdEnableFlg( enable );

		// Redraws the two buttons and the status line from the flag that was just set.
		UpdateAdButtons();
	}

	/// <summary>
	/// ボタン押下：レビューを書き込む
	/// </summary>
	public void BtnReview() {
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );

		Application.OpenURL( "https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE_ID" );
	}

	/// <summary>
	/// ボタン押下：twitter
	/// </summary>
	public void BtnTwitter() {
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );

		Application.OpenURL( "https://twitter.com/rallatia" );
	}

	/// <summary>
	/// テキスト更新：プレイ時間表示
	/// </summary>
	private void UpdatePlayTime() {
		int				time	= Global.Instance.GetSystemSD().mTotalPlayTime;
		// Hours do not wrap. For example, 3725 s gives 1, 2 and 5, shown as "01:02:05", and 360000
		// s gives "100:00:00" because D2 sets only a minimum width.
		string			timStr	= string.Format( "{0:D2}:{1:D2}:{2:D2}", time / 3600, ( time / 60 ) % 60, time % 60 );
		BF_PLAY_TIME.UpdateString( timStr );
	}

	/// <summary>
	/// テキスト更新：クレジット表示
	/// </summary>
	private void UpdateCreditText() {
		// The credits are one of two fixed texts chosen by language; both list the same sources in
		// the same order.
		bool			isEnglish	= Global.Instance.IsEnglish();
		if( isEnglish ) {
			TXT_CREDIT.text =
@"SE,BGM : misoka
pansound.com/panicpumpkin/

BGM : Wingless Seraph
wingless-seraph.net/

SE : maoudamashii
maoudamashii.jokersounds.com/

Translation：lumen_tl
translator.example/

Development：rallatia
twitter.com/rallatia
";
		}
		else {
			TXT_CREDIT.text =
@"効果音、BGM：みそか様
pansound.com/panicpumpkin/

BGM：ユーフルカ様
wingless-seraph.net/

効果音：魔王魂様
maoudamashii.jokersounds.com/

英訳：lumen_tl様
translator.example/

開発：rallatia（さくしゃ）
twitter.com/rallatia
";
		}
	}

	/// <summary>
	/// 広告設定ボタンを更新
	/// </summary>
	private void UpdateAdButtons() {
		bool			isAdEnable	= Global.Instance.GetSystemSD ().IsEnableAd();
		// The active choice is shown at full opacity and the other choice at 0.4.
		BTN_AD_ENABLE.image.SetOpacity( isAdEnable ? 1f : 0.4f );
		BTN_AD_DISABLE.image.SetOpacity( !isAdEnable ? 1f : 0.4f );
		bool		isEnglish	= Global.Instance.IsEnglish();
		// The status line is picked by both the ad flag and the language, giving four possible
		// strings.
		if( isAdEnable ) {
			BF_AD_INFO.UpdateString( isEnglish ? "AD BONUS IS ACTIVE" : "ﾀﾏﾆ ﾗｸｶﾞ ﾃﾞｷﾏｽ" );
		}
		else {
			BF_AD_INFO.UpdateString( isEnglish ? "INVALID AD BONUS" : "ｺｳｺｸﾉ ﾃｲｱﾝｦ ｼﾏｾﾝ" );
		}
	}

};
