/*
 * Plays a looping demo of the sling gesture while the player picks normal or reversed input, then
 * starts the tutorial battle. Unlike the other scene controllers it does not derive from
 * BaseSceneManager, so this screen counts no play time and ignores Escape.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class FirstPlaySceneManager : MonoBehaviour 
{
	private const float INPUT_MOVE_INTERVAL = 1.5f;

	//Arrow

	public BitmapFont	BF_SLING_DIRECTION;

	//Tutorial
	public Image IMG_UNIT;
	public Sprite SP_PIC_CHARGE;
	public Sprite SP_PIC_MOVE;
	public Image IMG_HAND;
	public Sprite SP_PIC_GUU;
	public Sprite SP_PIC_PAA;

	//Direction
	public Button 			BTN_DIRECTION_NORMAL;
	public Button 			BTN_DIRECTION_REVERSE;

    public BitmapFont BF_GAME_START;

	private Vector2			mInputPos = new Vector2(0f, 0f);
	public PowerRing POWER_RING;
	/// <summary>
	/// Counts down from INPUT_MOVE_INTERVAL; starting at zero makes the first frame reset it to
	/// 1.5.
	/// </summary>
	private float			mInputMoveCount;


	// Use this for initialization
	void Start () 
	{
        bool enFlg = Global.Instance.IsEnglish();
		BF_SLING_DIRECTION.UpdateString( enFlg ? "SLING DIRECTION" : "ﾋｯﾊﾟﾙ ﾎｳｺｳｦ ｷﾒﾃﾈ" );

        BF_GAME_START.UpdateString(enFlg ? "GAME START" : "ｹﾞｰﾑｽﾀｰﾄ");
        BF_GAME_START.SetColor(ColorMaster.GetColor(ColorId.ID.BUTTON_TEXT));



		//チュートリアル
		mInputPos = IMG_UNIT.transform.localPosition;
		POWER_RING.InputStart(mInputPos);

		//向き設定
		UpdateDirectionButtons();
	}

	// Update is called once per frame
	void Update () 
	{
		mInputMoveCount -= Time.deltaTime;
		if(mInputMoveCount < 0f)
		{
			mInputMoveCount = INPUT_MOVE_INTERVAL;
		}

		// sclR runs from 0 to 1 over each 1.5-second cycle: the first half pulls the hand back,
		// and the second half swings the unit out and back.
		float sclR = 1f - mInputMoveCount / INPUT_MOVE_INTERVAL;
		if(sclR < 0.5f)
		{
			IMG_UNIT.sprite = SP_PIC_CHARGE;
			IMG_HAND.sprite = SP_PIC_GUU;
			int reverseSign = Global.Instance.GetShareData().mReverseInput1P ? 1 : -1;
			// Example with normal input and sclR 0.25: hand x = (10 + 40 * 0.5) * -1 = -30, and
			// after doubling the ring input x = 40 * 0.5 * -1 = -20.
			MyGameobjectUtil.SetLocalPositionX(IMG_HAND.gameObject, (10f + 40f * (sclR * 2f)) * reverseSign);
			sclR *= 2f;
		}
		else
		{
			sclR = (sclR - 0.5f) / 0.5f;
			MyGameobjectUtil.SetLocalPositionX(IMG_UNIT.gameObject, 30f * Mathf.Sin(Mathf.PI * sclR));
			IMG_UNIT.sprite = SP_PIC_MOVE;
			IMG_HAND.sprite = SP_PIC_PAA;
			// Zeroing sclR sets the ring input x back to 0 for the whole swing half.
			sclR = 0f;
		}
		mInputPos.x = 40f * sclR * (Global.Instance.GetShareData().mReverseInput1P ? 1 : -1);
		POWER_RING.InputMove(mInputPos);
	}

	public void BtnGameStart()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_GAME_START);

		Global.Instance.GetShareData().mUnit1CpuFlg = false;
		Global.Instance.GetShareData().mUnit2CpuFlg = true;
		Global.Instance.GetPlaySD().InitPlaySaveData(GameModeId.ID.TUTORIAL);
		// The tutorial battle is loaded directly, without a curtain, and the CPU second unit gives
		// it a single camera there.
		SceneManager.LoadScene("BattleScene");
	}

	public void SetDirectionFlg(bool reverseFlg)
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);

		Global.Instance.GetShareData().mReverseInput1P = reverseFlg;
		Global.Instance.GetSystemSD().mReverseInputFlg = Global.Instance.GetShareData().mReverseInput1P;

		UpdateDirectionButtons();
	}

	private void UpdateDirectionButtons()
	{
		bool reverseFlg = Global.Instance.GetShareData().mReverseInput1P;

		MyImageUtil.SetOpacity(BTN_DIRECTION_NORMAL.image, reverseFlg ? 0.5f : 1f);
		MyImageUtil.SetOpacity(BTN_DIRECTION_REVERSE.image, reverseFlg ? 1f : 0.5f);
	}
}
