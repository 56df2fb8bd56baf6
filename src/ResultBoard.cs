/*
 * End-of-game result panel. OpenResultBoard fills in title, player name, score and unit face, and
 * keeps mode, unit and score for later. BtnTweet captures the screen and hands it to
 * SocialConnector's share call. BtnOk records the score in the ranking save data, saves when
 * anything changed and closes the scene curtain toward the ranking scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using SocialConnector;

public class ResultBoard : MonoBehaviour
{
    public SceneChangeCurtain CURTAIN;
    public BitmapFont BF_TITLE;
    public Image IMG_UNIT_FACE;
    public BitmapFont BF_NAME;
    public BitmapFont BF_SCORE;
    public Button BTN_TWEET;

    /// <summary>
    /// Set by OpenResultBoard and read by BtnOk, so OpenResultBoard must run first.
    /// </summary>
    private GameModeId.ID mGameMode;
    private UnitId.ID mUnitId;
    private int mScore;

    public void OpenResultBoard(GameModeId.ID mode, UnitId.ID unitId, int score)
    {
        mGameMode = mode;
        mUnitId = unitId;
        mScore = score;

        BF_TITLE.UpdateString((mode == GameModeId.ID.ARCADE) ? "ALL CLEAR" : "GAME OVER");

        BF_NAME.UpdateString(Global.Instance.GetRankingSD().mPlayerName);

        BF_SCORE.UpdateString("  " + score + "pt");

        UnitParamData param = UnitParamMaster.GetParam(unitId);
        Sprite[] unitFaceSprites = Resources.LoadAll<Sprite>("Sprites/unit_face");
        IMG_UNIT_FACE.sprite = unitFaceSprites[param.mFaceIndex];

        gameObject.SetActive(true);
    }

    public void CloseResultBoard()
    {
        gameObject.SetActive(false);
    }

    public void BtnTweet()
    {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        StartCoroutine(Tweet());
    }

    private IEnumerator Tweet()
    {
        // Disabled while the coroutine waits, so the button cannot be pressed again until the
        // share call has been made.
        BTN_TWEET.interactable = false;

        string fileName = "slingfighter_ss.png";
        string filePath = Application.persistentDataPath + "/" + fileName;

        ScreenCapture.CaptureScreenshot(fileName);
        // The screenshot is written at the end of a frame, so the file is waited for up to
        // SS_WAIT_COUNT frames, and at least 5 frames so an older file from a previous share is not sent.
        for (int i = 0; i < GameConst.SS_WAIT_COUNT; i++)
        {
            if ((5 <= i) && File.Exists(filePath))
            {
                break;
            }
            yield return null;
        }

        string text = "#SlingFighter ";
        // Non-English players get a second hashtag.
        if (!Global.Instance.IsEnglish())
        {
            text += "#スリングファイター ";
        }
        SocialConnector.SocialConnector.Share(text, "https://share.example/app", filePath);

        BTN_TWEET.interactable = true;
    }

    public void BtnOk()
    {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);

        bool saveFlg = false;

        // Reset first, so a mode other than ARCADE or ENDLESS leaves the index at -1 and the score
        // is treated as unranked.
        Global.Instance.GetShareData().mRankingInsertIndex = -1;
        switch (mGameMode)
        {
            case GameModeId.ID.ARCADE:
                Global.Instance.GetShareData().mRankingInsertIndex = Global.Instance.GetRankingSD().InsertArcadeScore(mUnitId, mScore);
                saveFlg = Global.Instance.GetRankingSD().UpdateArcadeBestScore(mUnitId, mScore);
                // A new arcade best also rebuilds the playable unit list in the shared data.
                if (saveFlg)
                {
                    Global.Instance.GetShareData().ResetPlayableUnitList();
                }
                break;
            case GameModeId.ID.ENDLESS:
                Global.Instance.GetShareData().mRankingInsertIndex = Global.Instance.GetRankingSD().InsertEndlessScore(mUnitId, mScore);
                saveFlg = Global.Instance.GetRankingSD().UpdateEndlessBestScore(mUnitId, mScore);
                break;
        }

        // A non-negative index means the score entered the list; this always forces a save and
        // clears any pending unranked entry. Otherwise the unit and score are kept in the shared
        // data as unranked.
        if (Global.Instance.GetShareData().mRankingInsertIndex >= 0)
        {
            saveFlg = true;
            Global.Instance.GetShareData().mUnrankedUnitId = UnitId.ID.ZERO;
            Global.Instance.GetShareData().mUnrankedScore = 0;
        }
        else
        {
            Global.Instance.GetShareData().mUnrankedUnitId = mUnitId;
            Global.Instance.GetShareData().mUnrankedScore = mScore;
        }

        if (saveFlg)
        {
            Global.Instance.SaveRankingSD();
        }

        CURTAIN.CloseCurtain(true, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "RankingScene");
    }

    public void SetPlayerName(string name)
    {
        // Only changes the ranking data in memory; it is written out only if a later save runs,
        // such as BtnOk when the ranking changed.
        Global.Instance.GetRankingSD().mPlayerName = name;
        BF_NAME.UpdateString(name);
    }
}
