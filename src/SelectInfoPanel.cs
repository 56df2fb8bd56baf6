/*
 * Fills the selection screen's info panel: the mode title with the top three ranking scores, and
 * the chosen unit's face, name and best score. SetUnitId starts a 0.5-second pop animation. Update
 * plays it by scaling the face, name, backdrop and score each frame until the timer reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectInfoPanel : MonoBehaviour {

    private const float UNIT_CHANGE_TIME = 0.5f;

    public SceneChangeCurtain CURTAIN;
    public BitmapFont BF_TITLE;
    public BitmapFont BF_TITLE_JPN;
    public BitmapFont BF_RANK_SCORE_1;
    public BitmapFont BF_RANK_SCORE_2;
    public BitmapFont BF_RANK_SCORE_3;

    public Image IMG_UNIT_BACK;
    public Image IMG_UNIT_FACE;
    public BitmapFont BF_UNIT_NAME;
    public BitmapFont BF_SCORE;

    private float mUnitChangeTime = 0.0f;

    //=========================================================================
    // A HOOK FOR OVERRIDE
    //=========================================================================
    private void Update() {
        // The animation only runs while the timer is positive, so it stops after one frame at
        // zero.
        if (mUnitChangeTime > 0.0f) {
            mUnitChangeTime -= Time.deltaTime;
            if (mUnitChangeTime <= 0.0f) {
                mUnitChangeTime = 0.0f;
            }
            // cng runs from 0 to 1 over the animation. The last frame clamps the timer to zero,
            // which makes cng exactly 1, so the sine terms end near zero and the scales near 1.
            float cng = 1.0f - mUnitChangeTime / UNIT_CHANGE_TIME;
            // The score grows vertically from 0 to full in the first half and then holds; cng 0.25
            // gives 0.5.
            float param = cng * 2.0f;
            if (param > 1.0f) { param = 1.0f; }

            // The face follows one full sine cycle, first widening while flattening and then the
            // reverse; at cng 0.25 it is 1.1 wide and 0.9 tall. The backdrop uses half a cycle and
            // peaks at 1.1 midway.
            float scaleBig = 1.0f + 0.1f * Mathf.Sin(cng * 2.0f * Mathf.PI);
            float scaleSmall = 1.0f - 0.1f * Mathf.Sin(cng * 2.0f * Mathf.PI);
            float scaleSmallMore = 1.0f + 0.1f * Mathf.Sin(cng * Mathf.PI);
            MyGameobjectUtil.SetLocalScaleXY(IMG_UNIT_BACK.gameObject, scaleSmallMore, scaleSmallMore);
            MyGameobjectUtil.SetLocalScaleXY(IMG_UNIT_FACE.gameObject, scaleBig, scaleSmall);
            MyGameobjectUtil.SetLocalScaleXY(BF_UNIT_NAME.gameObject, scaleBig, 1.0f);
            MyGameobjectUtil.SetLocalScaleXY(BF_SCORE.gameObject, 1.0f, param);
        }
    }

    //=========================================================================
    // MY FUNCTIONS
    //=========================================================================
    public void InitSelectInfoPanel(GameModeId.ID mode) {

        string titleStr = string.Empty;
        string titleJpn = string.Empty;
        int score1 = 0;
        int score2 = 0;
        int score3 = 0;

        // Modes other than arcade and endless leave both titles empty and all three scores at
        // zero, so every rank row is blank.
        switch (mode) {
        case GameModeId.ID.ARCADE:
            titleStr = "ARCADE";
            titleJpn = "ｱｰｹｰﾄﾞﾓｰﾄﾞ";
            score1 = Global.Instance.GetRankingSD().GetArcadeScore(0);
            score2 = Global.Instance.GetRankingSD().GetArcadeScore(1);
            score3 = Global.Instance.GetRankingSD().GetArcadeScore(2);
            break;

        case GameModeId.ID.ENDLESS:
            titleStr = "ENDLESS";
            titleJpn = " ｴﾝﾄﾞﾚｽﾓｰﾄﾞ";
            score1 = Global.Instance.GetRankingSD().GetEndlessScore(0);
            score2 = Global.Instance.GetRankingSD().GetEndlessScore(1);
            score3 = Global.Instance.GetRankingSD().GetEndlessScore(2);
            break;
        }

        BF_TITLE.UpdateString(titleStr);
        // The Japanese title is blank when English is on.
        BF_TITLE_JPN.UpdateString(Global.Instance.IsEnglish() ? string.Empty : titleJpn);

        // Endless pads the score to two characters and arcade to four, so rank 1 with 7 in endless
        // gives "1. 7pt". A score of zero or less blanks its row.
        string scoreFormat = (mode == GameModeId.ID.ENDLESS) ? "{0}.{1,2}pt" : "{0}.{1,4}pt";
        if (score1 > 0) {
            BF_RANK_SCORE_1.UpdateString(string.Format(scoreFormat, 1, score1));
        } else {
            BF_RANK_SCORE_1.UpdateString(string.Empty);
        }

        if (score2 > 0) {
            BF_RANK_SCORE_2.UpdateString(string.Format(scoreFormat, 2, score2));
        } else {
            BF_RANK_SCORE_2.UpdateString(string.Empty);
        }

        if (score3 > 0) {
            BF_RANK_SCORE_3.UpdateString(string.Format(scoreFormat, 3, score3));
        } else {
            BF_RANK_SCORE_3.UpdateString(string.Empty);
        }
    }

    public void SetUnitId(UnitId.ID id) {
        bool isEng = Global.Instance.IsEnglish();
        UnitParamData unitParam = UnitParamMaster.GetParam(id);

        // All face sprites are loaded on each call and indexed by the unit's face index.
        Sprite[] sprs = Resources.LoadAll<Sprite>("Sprites/unit_face");
        IMG_UNIT_FACE.sprite = sprs[unitParam.mFaceIndex];

        BF_UNIT_NAME.UpdateString(isEng ? unitParam.mNameEng : unitParam.mNameJpn);

        // The mode is read from shared data, not from the mode given to InitSelectInfoPanel.
        switch (Global.Instance.GetShareData().mGameMode) {
        case GameModeId.ID.ARCADE:
            int bestScore = Global.Instance.GetRankingSD().GetArcadeBestScore(id);
            // Arcade best scores of 1 or less are shown as 0.
            if (bestScore <= 1) {
                bestScore = 0;
            }
            BF_SCORE.UpdateString((isEng ? " SCORE " : " ﾍﾞｽﾄｽｺｱ ") + bestScore + "pt");
            break;
        case GameModeId.ID.ENDLESS:
            BF_SCORE.UpdateString((isEng ? " SCORE " : " ﾍﾞｽﾄｽｺｱ ") + Global.Instance.GetRankingSD().GetEndlessBestScore(id) + "pt");
            break;
        default:
            BF_SCORE.UpdateString(string.Empty);
            break;
        }
        // Restarts the pop animation that Update plays.
        mUnitChangeTime = UNIT_CHANGE_TIME;
    }

}
