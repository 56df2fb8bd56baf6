/*
 * Updates the in-match HUD for two units. UpdateWorldHud pushes each unit's life and combo count
 * to the life bar and combo boards, skipping a null unit, and then advances the life bar once by
 * the given delta time. SetUnitId sets one side's icon and localized name. SetTime and SetVsScore
 * share the timer text, and SetCurtainOpacity sets the alpha of an overlay image.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldHud : MonoBehaviour
{
	//------------
	// properties
	//------------
	//ライフバー
	public LifeBar LIFE_BAR;

	//ユニットアイコン
	public Image IMG_ICON1;
	public Image IMG_ICON2;

	//ユニット名
	public BitmapFont BF_NAME1;
	public BitmapFont BF_NAME2;

	//コンボ
	public ComboBoard COMBO_BOARD1;
	public ComboBoard COMBO_BOARD2;

	//タイマー
	public BitmapFont BF_TIME;

	//@tuika
	//カーテン用Image
	public Image IMG_CURTAIN;

	//------------
	// private
	//------------
	private int mCacheTime = -999;

	//-----------
	// function
	//-----------

	public void UpdateWorldHud(float deltaTime, BaseUnit unit1, BaseUnit unit2)
	{
		//ライフバー更新
		if (unit1 != null)
		{ //@tuika ライフがうまく更新されなかったので別処理をいれた
			LIFE_BAR.SetLifeValue(true, unit1.GetLife(), unit1.GetParam().mMaxLife, (unit1.IsVictory() || unit1.IsEntry())); 
		}
		if (unit2 != null)
		{
			LIFE_BAR.SetLifeValue(false, unit2.GetLife(), unit2.GetParam().mMaxLife, (unit2.IsVictory() || unit2.IsEntry())); 
		}
		// Runs once per call, after both sides' values are set, even if both units are null.
		LIFE_BAR.UpdateLifeBar(deltaTime);

		//コンボ
		if (unit1 != null)
		{
			COMBO_BOARD1.SetComboValue(unit1.GetComboNum());
		}
		if (unit2 != null)
		{
			COMBO_BOARD2.SetComboValue(unit2.GetComboNum());
		}
	}

	//ユニットID設定
	public void SetUnitId(bool is1p, UnitId.ID id)
	{
		//ユニットアイコン
		UnitParamData param = UnitParamMaster.GetParam(id);
		// Loads the whole icon sheet on each call, and mFaceIndex selects the face.
		Sprite[] iconSpriteArray = Resources.LoadAll<Sprite>("Sprites/unit_icon");
		if (is1p)
		{
			IMG_ICON1.sprite = iconSpriteArray[param.mFaceIndex];
		}
		else
		{
			IMG_ICON2.sprite = iconSpriteArray[param.mFaceIndex];
		}

		//ユニット名
		bool isEng = Global.Instance.IsEnglish();
		if (is1p)
		{
			BF_NAME1.UpdateString(isEng ? param.mNameEng : param.mNameJpn);
		}
		else
		{
			BF_NAME2.UpdateString(isEng ? param.mNameEng : param.mNameJpn);
		}
	}

	//@tuika カーテン不透明度
	public void SetCurtainOpacity(float opacity)
	{
		MyImageUtil.SetOpacity(IMG_CURTAIN, opacity);
	}

	//タイマー
	public void SetTime(int time)
	{
		// Redraws only when the value changes; a negative time blanks the display, and 5 shows as
		// "05".
		if (mCacheTime != time)
		{
			mCacheTime = time;
			if (time < 0)
			{
				BF_TIME.UpdateString(string.Empty);
			}
			else
			{
				BF_TIME.UpdateString(string.Format("{0:00}", time));
			}
		}
	}

	//VS対戦スコア
	public void SetVsScore(int score1, int score2)
	{
		// Writes to the same text as SetTime but leaves mCacheTime alone, so a later SetTime with
		// the cached value does not redraw over the score. For example, scores 3 and 10 show as
		// "03-10".
		BF_TIME.UpdateString(string.Format("{0:00}-{1:00}", score1, score2));
	}
}
