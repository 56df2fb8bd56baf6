/*
 * Shows a locked unit as a black silhouette named "???" and offers to unlock it by watching a
 * video ad. The target unit id comes from the shared data, so the caller must set it before this
 * scene loads. A finished ad records the unlock and saves it. It then reveals the unit in its own
 * colors and name and makes it the first player's unit, so leaving through BtnBack carries that
 * unit back to selection.
 */
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;

public class AdUnlockSceneManager : BaseSceneManager 
{
	public SceneChangeCurtain	CURTAIN;
    public Image IMG_BACKGROUND;
    public Image IMG_UNIT;
    public BitmapFont BF_NAME;
    public BitmapFont BF_MSG1;
    public BitmapFont BF_MSG2;
    public Button BTN_UNLOCK;

	protected override void SubAwake()
	{
        base.SubAwake();

        bool enFlg = Global.Instance.IsEnglish();
        IMG_BACKGROUND.color = ColorMaster.GetThemeColor(Global.Instance.GetShareData().mGameMode, true);

        UnitParamData param = UnitParamMaster.GetParam(Global.Instance.GetShareData().mUnlockTargetUnitId);
        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprites/unit_pose" );
        // The pose sprite sheet is indexed by the unit's face index, and the same image later
        // serves as the revealed unit once its color is switched from black to white.
        IMG_UNIT.sprite = sprites[param.mFaceIndex];
        IMG_UNIT.color = ColorMaster.GetColor(ColorId.ID.BLACK);
        BF_NAME.UpdateString("???");
        BF_MSG1.UpdateString(enFlg ? "WATCH AN AD         " : "ｲｿｶﾞｼｲ ｱﾅﾀﾉ ﾀﾒﾆ     ");
        BF_MSG2.UpdateString(enFlg ? "TO UNLOCK THIS UNIT." : "ｺｳｺｸｦ ﾐﾃ ｱﾝﾛｯｸ ﾃﾞｷﾏｽ");
	}

	protected override void SubStart()
	{
        base.SubStart();
        CURTAIN.OpenCurtain();
	}

	protected override void SubUpdate(float deltaTime)
	{
		base.SubUpdate(deltaTime);

	}

    protected override void SubBackKeyAction()
    {
        BtnBack();
    }

	public void BtnBack()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		CURTAIN.CloseCurtain(false, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "SelectScene");
	}

    public void BtnLookAd()
    {
        // Music is stopped only when an ad can actually be shown; otherwise the miss sound plays
        // and nothing else changes.
        if (Advertisement.IsReady())
        {
			AudioManager.Instance.StopBgm();
			Advertisement.Show(new ShowOptions(){ resultCallback = AdsCallbackSuccess } );
        }
        else
        {
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MISS);
        }
    }

	public void AdsCallbackSuccess(ShowResult res)
	{
		// The ad is over: the music stopped before it plays again.
		AudioManager.Instance.PlayBgm();
		// Skipped or failed ads only restore the music; the unlock button stays, so the player can
		// try again.
		if(res == ShowResult.Finished)
		{
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.JINGLE_WIN);
            BTN_UNLOCK.gameObject.SetActive(false);

            //新しいユニットが解禁
            bool enFlg = Global.Instance.IsEnglish();
			UnitId.ID keyUnit = UnitLockMaster.GetKeyUnit(Global.Instance.GetShareData().mUnlockTargetUnitId);
            // The unlock is stored as an arcade best score of 1 for the key unit of the target. It
            // is then saved, and the playable unit list is rebuilt from it.
            Global.Instance.GetRankingSD().UpdateArcadeBestScore(keyUnit, 1);
            Global.Instance.SaveRankingSD();
            Global.Instance.GetShareData().ResetPlayableUnitList();

			//解禁できたユニットを表示
			IMG_UNIT.color = ColorMaster.GetColor(ColorId.ID.WHITE);
            UnitParamData param = UnitParamMaster.GetParam(Global.Instance.GetShareData().mUnlockTargetUnitId);
            BF_NAME.UpdateString(enFlg ? param.mNameEng : param.mNameJpn);
            BF_MSG1.UpdateString(enFlg ? "UNLOCK !" : "ｱﾝﾛｯｸ ｻﾚﾏｼﾀ !");
            BF_MSG2.UpdateString(string.Empty);

            //試合にチャレンジ出来るようにしておく
            Global.Instance.GetShareData().mUnitId1P = Global.Instance.GetShareData().mUnlockTargetUnitId;
		}
	}
}
