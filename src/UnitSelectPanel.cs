/*
 * Drives one side's unit-selection panel. InitUnitSelectPanel clones the first choice button into
 * a two-row grid sized to the unit count. SelectUnit and SelectLockedUnit then rewrite the three
 * text lines with stats or unlock terms. SetCpuFlg swaps the player/CPU label and colors and, on
 * the 2P side, starts a flip. Update runs three tweens (icon squash, panel flip and stat-panel
 * wobble), each driven by a timer that counts down from its constant to zero, so setting a timer
 * is what starts its animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UnitSelectPanel : MonoBehaviour
{
	//-----------
	// constants
	//-----------
	private const float ICON_ACTION_TIME = 0.3f;
	private const float PANEL_ROTATE_TIME = 0.5f;
	private const float PARAM_NYON_TIME = 0.2f;

	//------------
	// properties
	//------------
	public SelectInfoPanel SELECT_INFO_PANEL;
	public bool PLAYER2_SIDE;
	public Image IMG_PARAM_BACK;
	public BitmapFont BF_LINE_1;
	public BitmapFont BF_LINE_2;
	public BitmapFont BF_LINE_3;
	public Image IMG_UNIT_ICON;
	public BitmapFont BF_WIN_NUM;
	public GameObject BTN_CPU_GROUP;
	public Image BTN_CPU;
	public BitmapFont BF_CPU;
	public List<UnitChoiceButton> LIST_CHOICE_BUTTON;
	public RectTransform CONTENT_RECT;

	//ユニットアンロックボタン
	public UnitUnlockButton BTN_UNIT_UNLOCK;

	//------------
	// private
	//------------
	private UnitId.ID mUnitId;
	private bool mCpuFlg;
	private float mIconActionTime;
	private float mPanelRotateTime;
	private float mParamNyonTime;

	//-----------
	// function
	//-----------
	private void Update()
	{
		//ユニットアイコンアクション
		if (mIconActionTime > 0.0f) {
			mIconActionTime -= Time.deltaTime;
			if (mIconActionTime < 0.0f) {
				mIconActionTime = 0.0f;
			}
			// value rises from 0 to 1 over the tween. One full sine cycle stretches X while
			// squashing Y by up to 10%: at value 0.25 the scale is (1.1, 0.9), and both return to
			// 1 at the end.
			float value = 1.0f - mIconActionTime / ICON_ACTION_TIME;
			float scaleX = 1.0f + 0.1f * Mathf.Sin(value * 2.0f * Mathf.PI);
			float scaleY = 1.0f - 0.1f * Mathf.Sin(value * 2.0f * Mathf.PI);
			MyGameobjectUtil.SetLocalScaleXY(IMG_UNIT_ICON.gameObject, scaleX, scaleY);
		}

		//パネル回転
		if (mPanelRotateTime > 0.0f) {
			mPanelRotateTime -= Time.deltaTime;
			if (mPanelRotateTime < 0.0f) {
				mPanelRotateTime = 0.0f;
			}
			float value1 = 1.0f - mPanelRotateTime / PANEL_ROTATE_TIME;
			// value2 goes 1 → 0 → 1 as value1 goes 0 → 0.5 → 1, so the panel collapses to a line
			// and reopens. Z rotation flips at the midpoint, when the panel is flat. The final
			// angle is 0° when mCpuFlg is set and 180° otherwise, which matches the instant branch
			// of SetCpuFlg.
			float value2 = Mathf.Abs(1.0f - 2.0f * value1);
			MyGameobjectUtil.SetLocalScaleY(gameObject, value2);
			if (mCpuFlg)
			{
				MyGameobjectUtil.SetLocalEulerZ(gameObject, (value1 >= 0.5f) ? 0.0f : 180.0f);
			}
			else
			{
				MyGameobjectUtil.SetLocalEulerZ(gameObject, (value1 < 0.5f) ? 0.0f : 180.0f);
			}
		}

		//能力ニョン
		if (mParamNyonTime > 0.0f) {
			mParamNyonTime -= Time.deltaTime;
			if (mParamNyonTime < 0.0f) {
				mParamNyonTime = 0.0f;
			}
			// value falls from 1 to 0, so sin(π·value) peaks at the halfway point, giving a Y
			// scale of 1.1, and the scale settles back at exactly 1.
			float value = mParamNyonTime / PARAM_NYON_TIME;
			MyGameobjectUtil.SetLocalScaleY(IMG_PARAM_BACK.gameObject, 1.0f + 0.1f * Mathf.Sin(Mathf.PI * value));
		}
	}

	//選択パネル初期化
	public void InitUnitSelectPanel(bool cpuEditFlg)
	{
		//コンテンツサイズ
		Vector2 contensSize = CONTENT_RECT.sizeDelta;
		// The column count is the unit count halved and rounded up: 7 units give 4 columns and a
		// content width of 29·4+1 = 117.
		int tateNum = UnitSelectMaster.GetUnitNum() / 2;
		if (UnitSelectMaster.GetUnitNum() % 2 != 0) {
			++tateNum;
		}
		contensSize.x = 29 * tateNum + 1;
		CONTENT_RECT.sizeDelta = contensSize;

		//ボタン生成
		if (LIST_CHOICE_BUTTON.Count > 0) {
			for (int i = 1; i < UnitSelectMaster.GetUnitNum(); ++i) {
				int xIndex = i / 2;
				int yIndex = i % 2;
				GameObject buttonObj = GameObject.Instantiate(LIST_CHOICE_BUTTON [0].gameObject, Vector3.zero, Quaternion.identity);
				// SetParent keeps the world position by default, so the local position and scale
				// are set explicitly afterwards.
				buttonObj.transform.SetParent(LIST_CHOICE_BUTTON [0].transform.parent);
				MyGameobjectUtil.SetLocalPositionXY(buttonObj, xIndex * 29, yIndex * -29);
				MyGameobjectUtil.SetLocalScale(buttonObj, 1.0f, 1.0f, 1.0f);
				UnitChoiceButton button = buttonObj.GetComponent<UnitChoiceButton>();
				button.SetUnitId(UnitSelectMaster.GetUnitId(i));
				LIST_CHOICE_BUTTON.Add(button);
			}
			LIST_CHOICE_BUTTON [0].SetUnitId(UnitSelectMaster.GetUnitId(0));
		}

		SetCpuEditFlg(cpuEditFlg);
		// In CPU-edit mode the stat panel shifts right by 14.5 and the unit icon is shown;
		// otherwise the panel sits at x = 0 and the icon is hidden.
		MyGameobjectUtil.SetLocalPositionX(IMG_PARAM_BACK.gameObject, cpuEditFlg ? 14.5f : 0.0f);
		IMG_UNIT_ICON.gameObject.SetActive(cpuEditFlg);
		if (cpuEditFlg) {
			// The win count shown is the shared-data count for this panel's side.
			BF_WIN_NUM.UpdateString(string.Empty + (PLAYER2_SIDE ? Global.Instance.GetShareData().mVsWinNum2P : Global.Instance.GetShareData().mVsWinNum1P));
		}
	}

	//ユニットID ゲッター
	public UnitId.ID GetUnitId()
	{
		return(mUnitId);
	}

	//CPU編集フラグ
	private void SetCpuEditFlg(bool flg)
	{
		BTN_CPU_GROUP.SetActive(flg);
	}

	//CPUフラグ 設定
	public void SetCpuFlg(bool flg, bool instant)
	{
		mCpuFlg = flg;
		if (flg)
		{
			BF_CPU.UpdateString("CPU");
			BF_CPU.SetColor(Color.white);
			// The 1P-side button takes the 2P theme color and the 2P-side button takes the 1P
			// color; UpdateButtonsColor uses the same crossing for the selected choice button.
			BTN_CPU.color = ColorMaster.GetColor(PLAYER2_SIDE ? ColorId.ID.THEME_COLOR_1P : ColorId.ID.THEME_COLOR_2P);
		}
		else
		{
			BF_CPU.UpdateString(PLAYER2_SIDE ? "2P" : "1P");
			BF_CPU.SetColor(ColorMaster.GetColor(ColorId.ID.BUTTON_TEXT));
			BTN_CPU.color = Color.white;
		}
		BF_CPU.SetOpacity(0.9f);

		//回転
		if (PLAYER2_SIDE) {
			if (instant) {
				MyGameobjectUtil.SetLocalEulerZ(gameObject, flg ? 0.0f : 180.0f);
			} else {
				mPanelRotateTime = PANEL_ROTATE_TIME;
			}
		}
	}

	//CPUフラグ切り替え
	public void DoSwitchCpuFlg()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		SetCpuFlg(!mCpuFlg, false);
	}

	//CPUフラグ ゲット
	public bool IsCpu()
	{
		return(mCpuFlg);
	}

	//ユニット選択
	public void SelectUnit(UnitId.ID id, bool instant)
	{
		// ZERO is treated as no choice and falls back to KNIGHT.
		if (id == UnitId.ID.ZERO)
		{
			id = UnitId.ID.KNIGHT;
		}

		//ランダムなら使用可能なユニットを選択
		if (id == UnitId.ID.RANDOM && !BTN_CPU_GROUP.activeInHierarchy)
		{
			id = Global.Instance.GetShareData().GetPlayableRandomUnit(mUnitId);
		}

		//同じなにもしない
		if (mUnitId == id)
		{
			return;
		}

		mUnitId = id;
		bool isEng = Global.Instance.IsEnglish();

		//パラメータ表示
		UnitParamData param = UnitParamMaster.GetParam(id);
		// Each line pairs two stats, and every label is six characters wide so the meters line up
		// in both languages.
		string format = "{0}{1} {2}{3}";
		if (isEng)
		{
			BF_LINE_1.UpdateString(string.Format(format, "POWER ", CreateMeterStr(param.mStatusPower), "TRICK ", CreateMeterStr(param.mStatusTrick)));
			BF_LINE_2.UpdateString(string.Format(format, "GUARD ", CreateMeterStr(param.mStatusGuard), "SPEED ", CreateMeterStr(param.mStatusSpeed)));
			BF_LINE_3.UpdateString(string.Format(format, "RANGE ", CreateMeterStr(param.mStatusRange), " JUMP ", CreateMeterStr(param.mStatusJump)));
		}
		else
		{
			BF_LINE_1.UpdateString(string.Format(format, "ｺｳｹﾞｷ ", CreateMeterStr(param.mStatusPower), "ﾄﾘｯｷｰ ", CreateMeterStr(param.mStatusTrick)));
			BF_LINE_2.UpdateString(string.Format(format, "ｶﾞｰﾄﾞ ", CreateMeterStr(param.mStatusGuard), "ｽﾋﾟｰﾄﾞ", CreateMeterStr(param.mStatusSpeed)));
			BF_LINE_3.UpdateString(string.Format(format, "ｴﾝｷｮﾘ ", CreateMeterStr(param.mStatusRange), "ｼﾞｬﾝﾌﾟ", CreateMeterStr(param.mStatusJump)));
		}


		//アイコン表示
		if (IMG_UNIT_ICON.gameObject.activeInHierarchy) {
			// LoadAll returns every sprite in the sheet, and mFaceIndex picks one by position. The
			// icon is updated only while it is active in the hierarchy.
			Sprite[] iconSpriteArray = Resources.LoadAll<Sprite>("Sprites/unit_icon");
			IMG_UNIT_ICON.sprite = iconSpriteArray[param.mFaceIndex];

			mIconActionTime = ICON_ACTION_TIME;
		}
		
		//インフォパネル
		if (!PLAYER2_SIDE && SELECT_INFO_PANEL.gameObject.activeInHierarchy)
		{
			SELECT_INFO_PANEL.SetUnitId(id);
		}

		UpdateButtonsColor();

		//アンロックボタン
		BTN_UNIT_UNLOCK.InitUnitUnlockButton(UnitId.ID.ZERO);

		mParamNyonTime = PARAM_NYON_TIME;
	}

	//アンロックユニット選択
	public void SelectLockedUnit(UnitId.ID id)
	{
		bool isEng = Global.Instance.IsEnglish();

		//メッセージ表示
		UnitParamData param = UnitParamMaster.GetParam(UnitLockMaster.GetKeyUnit(id));
		if (isEng)
		{
			string unlockName = param.mNameEng;
			// Pads the English name to 17 characters so that " WITH " plus the name makes 23
			// characters; a name that is already 17 or longer is left as is.
			for (int i = unlockName.Length; i < 17; ++i) {
				unlockName = unlockName + " ";
			}
			BF_LINE_1.UpdateString("TO UNLOCK              ");
			BF_LINE_2.UpdateString(" CLEAR ARCADE MODE     ");
			BF_LINE_3.UpdateString(" WITH " + unlockName);
		}
		else
		{
			string unlockName = param.mNameJpn + " ﾃﾞ";
			// Pads the Japanese name plus suffix to 22 characters, so the leading space gives the
			// same 23-character line.
			for (int i = unlockName.Length; i < 22; ++i) {
				unlockName = unlockName + " ";
			}
			BF_LINE_1.UpdateString("ｱﾝﾛｯｸ ｼﾞｮｳｹﾝ           ");
			BF_LINE_2.UpdateString(" " + unlockName);
			BF_LINE_3.UpdateString(" ｱｰｹｰﾄﾞﾓｰﾄﾞｦ ｸﾘｱ       ");
		}

		//広告があるかチェック
		if (BTN_CPU_GROUP.activeInHierarchy
		    || !Global.Instance.GetSystemSD().IsEnableAd()
		    || !Advertisement.isSupported
		    || !Advertisement.IsReady())
		{
			BTN_UNIT_UNLOCK.InitUnitUnlockButton(UnitId.ID.ZERO);
		}
		else
		{
			BTN_UNIT_UNLOCK.InitUnitUnlockButton(id);
		}

		mParamNyonTime = PARAM_NYON_TIME;
	}

	//ステータス　メートル文字列
	private string CreateMeterStr(int value)
	{
		// Builds a five-character bar: value 3 gives "^^^  ", any value above 5 still gives five
		// marks, and zero or a negative value gives "???  ", also five characters.
		if (value <= 0) {
			return("???  ");
		}

		string ret = string.Empty;
		for (int i = 0; i < 5; ++i) {
			ret += (i < value) ? "^" : " ";
		}
		return(ret);
	}

	//ボタンの色更新
	private void UpdateButtonsColor()
	{
		for (int i = 0; i < LIST_CHOICE_BUTTON.Count; ++i) {
			UnitChoiceButton button = LIST_CHOICE_BUTTON [i];
			if (button.GetUnitId() == mUnitId) {
				button.SetButtonColor(ColorMaster.GetColor(PLAYER2_SIDE ? ColorId.ID.THEME_COLOR_1P : ColorId.ID.THEME_COLOR_2P));
			} else {
				// Unselected buttons alternate shades with a period of 4, so indices 0 and 3 are
				// light and 1 and 2 are darker. With the column-major layout from
				// InitUnitSelectPanel, this forms a checkerboard.
				button.SetButtonColor((i % 4 == 0 || i % 4 == 3) ? UNIT_CHOICE_BUTTON_A : UNIT_CHOICE_BUTTON_B);
			}
		}
	}

	//--------
	//定数
	//--------
	private static Color UNIT_CHOICE_BUTTON_A = new Color(0.9f, 0.9f, 0.9f);
	private static Color UNIT_CHOICE_BUTTON_B = new Color(0.8f, 0.8f, 0.8f);
}
