/*
 * Drives an in-game status board whose content depends on the mode given to InitScoreBoard. Arcade
 * shows the round, score breakdown lines and total; endless shows rounds cleared; single-camera VS
 * shows elapsed time; the tutorial reuses the breakdown text objects as lesson lines. The owner
 * calls InitScoreBoard first, then UpdateScoreBoard every frame. UpdateScoreBoard fades the flash
 * overlay on every frame but refreshes text only about every 0.05 seconds. Values are read from
 * Global's play data and cached in fields, so text is rewritten only when a round, score entry,
 * language or input-direction setting changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScoreBoard : MonoBehaviour {

    private const float FONT_OPACITY = 1.0f;
    /// <summary>
    /// Minimum gap in seconds between text refreshes in UpdateScoreBoard; the flash fade is not
    /// held back by it.
    /// </summary>
    private const float UPDATE_INTERVAL = 0.05f;
    /// <summary>
    /// Length of the flash fade in seconds; opacity is the remaining time divided by this, so with
    /// 0.25 seconds left the overlay is at 0.25.
    /// </summary>
    private const float FLASH_TIME = 1.0f;

    public BitmapFont BF_SCORE_LABEL;
    public BitmapFont BF_SCORE_VALUE;
    public BitmapFont BF_ROUND;
    public EnemyListBoard ENEMY_LIST_BOARD;
    public BitmapFont BF_SCORE_MAXCOMBO;
    public BitmapFont BF_SCORE_LIFEBONUS;
    public BitmapFont BF_SCORE_TIMEBONUS;
    public BitmapFont BF_SCORE_COIN;
    public BitmapFont BF_SCORE_CONTINUE;
    public Image IMG_FLASH;

    /// <summary>
    /// Selects which mode-specific update UpdateScoreBoard dispatches to; set by InitScoreBoard.
    /// </summary>
    private GameModeId.ID mGameMode = GameModeId.ID.TUTORIAL;
    /// <summary>
    /// True only for VS with a single camera; it picks the TIME label and enables the elapsed-time
    /// display.
    /// </summary>
    private bool mSingleVsFlg = false;
    /// <summary>
    /// Seconds left before the next text refresh; starting at zero makes the first UpdateScoreBoard
    /// call refresh at once.
    /// </summary>
    private float mUpdateWaitTime = 0.0f;

    /// <summary>
    /// Last value drawn for each score detail, so arcade lines are redrawn only when their value
    /// changes; an id not yet in the map counts as changed.
    /// </summary>
    private Dictionary<ScoreDetailId.ID, int> mScoreCacheMap = new Dictionary<ScoreDetailId.ID, int>();
    /// <summary>
    /// Starting at -1 makes the first refresh draw the round text unless play data also reports -1.
    /// </summary>
    private int mCacheRoundNum = -1;
    /// <summary>
    /// Language and reversed-input settings seen at the last tutorial redraw; a change to either
    /// redraws the lesson text without the round flash.
    /// </summary>
    private bool mCacheEng = false;
    private bool mCacheSlingReverse = false;
    /// <summary>
    /// Elapsed time shown in single-camera VS; it grows only through AddPlayTime and is zeroed by
    /// InitScoreBoard and ResetPlayTime.
    /// </summary>
    private float mPlayTime = 0.0f;
    /// <summary>
    /// Seconds left on the flash fade; zero means the overlay is hidden.
    /// </summary>
    private float mFlashTime = 0.0f;

    //=========================================================================
    // A HOOK FOR OVERRIDE
    //=========================================================================
    private void Start() {
        // Only the round text and the five breakdown text objects are set to full opacity here;
        // the score label and value are not touched.
        BF_ROUND.SetOpacity(FONT_OPACITY);
        BF_SCORE_MAXCOMBO.SetOpacity(FONT_OPACITY);
        BF_SCORE_LIFEBONUS.SetOpacity(FONT_OPACITY);
        BF_SCORE_TIMEBONUS.SetOpacity(FONT_OPACITY);
        BF_SCORE_COIN.SetOpacity(FONT_OPACITY);
        BF_SCORE_CONTINUE.SetOpacity(FONT_OPACITY);
    }

    //=========================================================================
    // MY FUNCTIONS
    //=========================================================================
    public void InitScoreBoard(GameModeId.ID mode, bool isTwinCamera) {
        mGameMode = mode;
        // A twin-camera VS game is not single VS, so it gets the SCORE label and
        // UpdateVsScoreBoard never writes its value.
        mSingleVsFlg = (mode == GameModeId.ID.VS) && (false == isTwinCamera);
        mPlayTime = 0.0f;

        // The tutorial needs the breakdown objects visible too, because UpdateTutorialScoreBoard
        // writes its lesson lines into them.
        if (mode == GameModeId.ID.ARCADE || mode == GameModeId.ID.TUTORIAL) {
            BF_SCORE_MAXCOMBO.gameObject.SetActive(true);
            BF_SCORE_LIFEBONUS.gameObject.SetActive(true);
            BF_SCORE_TIMEBONUS.gameObject.SetActive(true);
            BF_SCORE_COIN.gameObject.SetActive(true);
            BF_SCORE_CONTINUE.gameObject.SetActive(true);

        } else {
            BF_SCORE_MAXCOMBO.gameObject.SetActive(false);
            BF_SCORE_LIFEBONUS.gameObject.SetActive(false);
            BF_SCORE_TIMEBONUS.gameObject.SetActive(false);
            BF_SCORE_COIN.gameObject.SetActive(false);
            BF_SCORE_CONTINUE.gameObject.SetActive(false);
        }

        if (mode == GameModeId.ID.ARCADE) {
            ENEMY_LIST_BOARD.gameObject.SetActive(true);
            // The enemy list is used only in arcade, reset to the total round count from
            // EncountMaster.
            ENEMY_LIST_BOARD.ResetEnemyListBoard(EncountMaster.GetTotalRoundNum());
        
        } else {
            ENEMY_LIST_BOARD.gameObject.SetActive(false);
        }

        if (mode == GameModeId.ID.TUTORIAL) {
            BF_SCORE_LABEL.UpdateString("TUTORIAL");
        
        } else {
            BF_SCORE_LABEL.UpdateString(mSingleVsFlg ? "TIME" : "SCORE");
        }
        // The flash overlay starts hidden; only DoFlash shows it.
        IMG_FLASH.gameObject.SetActive(false);
    }

    public void UpdateScoreBoard(float deltaTime) {
        // The fade runs before the refresh check, so it advances on every frame.
        if (mFlashTime > 0.0f) {
            mFlashTime -= deltaTime;
            if (mFlashTime <= 0.0f) {
                mFlashTime = 0.0f;
                IMG_FLASH.gameObject.SetActive(false);

            } else {
                // Opacity falls linearly from 1 to 0 as the timer runs down.
                MyImageUtil.SetOpacity(IMG_FLASH, mFlashTime / FLASH_TIME);
            }
        }

        // While the wait is positive the frame only counts down. The refresh runs once the wait
        // reaches zero or below, and the wait is reset to the full interval, dropping any
        // overshoot.
        if (mUpdateWaitTime > 0.0f) {
            mUpdateWaitTime -= deltaTime;
            return;
        }

        mUpdateWaitTime = UPDATE_INTERVAL;
        switch (mGameMode) {
        // Each mode update receives only this frame's deltaTime, not the time since the last
        // refresh.
        case GameModeId.ID.TUTORIAL: UpdateTutorialScoreBoard(deltaTime); break;
        case GameModeId.ID.ARCADE: UpdateArcadeScoreBoard(deltaTime); break;
        case GameModeId.ID.ENDLESS: UpdateEndlessScoreBoard(deltaTime); break;
        case GameModeId.ID.VS: UpdateVsScoreBoard(deltaTime); break;
        }

    }

    /// <summary>
    /// Ids other than these five write nothing.
    /// </summary>
    public void SetScoreLabel(ScoreDetailId.ID targetId, int score) {
        switch (targetId) {
        case ScoreDetailId.ID.MAX_COMBO: SetScoreLabelStr(BF_SCORE_MAXCOMBO, "MAXCOMBO ", targetId, score); break;
        case ScoreDetailId.ID.LIFE_BONUS: SetScoreLabelStr(BF_SCORE_LIFEBONUS, "LIFEBONUS", targetId, score); break;
        case ScoreDetailId.ID.TIME_BONUS: SetScoreLabelStr(BF_SCORE_TIMEBONUS, "TIMEBONUS", targetId, score); break;
        // Every label is padded to nine characters so the number columns line up.
        case ScoreDetailId.ID.COIN: SetScoreLabelStr(BF_SCORE_COIN, "COIN     ", targetId, score); break;
        case ScoreDetailId.ID.CONTINUE: SetScoreLabelStr(BF_SCORE_CONTINUE, "CONTINUE ", targetId, score); break;
        }
    }

    public void ResetPlayTime() {
        mPlayTime = 0.0f;
    }
    /// <summary>
    /// Nothing in this class calls this, so the match owner must call it for the VS time to
    /// advance.
    /// </summary>
    public void AddPlayTime(float deltaTime) {
        mPlayTime += deltaTime;
    }

    // アーケードランキングモード用
    public void EnterArcadeNextStage(int roundNum, UnitId.ID enemy) {
        // Forwards the arcade round entry to the enemy list board.
        ENEMY_LIST_BOARD.EnterRound(roundNum, enemy);
    }

    //--------------------------------

    private void SetScoreLabelStr(BitmapFont targetObj, string label, ScoreDetailId.ID targetId, int score) {
        // With a score of 12 and a ratio of 100, the line reads "COIN       12 *100pt = 1200pt".
        // The widths 4, 3 and 5 are minimums, so larger numbers push the later columns right.
        int ratio = ScoreDetailId.GetPointRatio(targetId);
        int total = score * ratio;
        string param = string.Format("{0}{1,4} *{2,3}pt ={3,5}pt", label, score, ratio, total);
        targetObj.UpdateString(param);
    }

    //--------------------------------

    private int GetCacheScore(ScoreDetailId.ID id) {
        // Returns 0 for an id that was never cached.
        if (mScoreCacheMap.ContainsKey(id)) {
            return mScoreCacheMap[id];
        }
        return 0;
    }

    /// <summary>
    /// Returns true when the id is new or its value differs, and stores the new value in both
    /// cases. An equal value returns false and leaves the map unchanged.
    /// </summary>
    private bool UpdateCacheScore(ScoreDetailId.ID id, int score) {
        if (mScoreCacheMap.ContainsKey(id)) {
            if (mScoreCacheMap[id] != score) {
                mScoreCacheMap[id] = score;
                return true;
            }

        } else {
            mScoreCacheMap.Add(id, score);
            return true;
        }
        return false;
    }

    //--------------------------------

    private void UpdateTutorialScoreBoard(float deltaTime) {
        // Redraws only when the round, language or direction differs from the cached values;
        // otherwise the tutorial text is left as it is.
        if (mCacheRoundNum != Global.Instance.GetPlaySD().mRoundNum ||
            mCacheEng != Global.Instance.IsEnglish() ||
            mCacheSlingReverse != Global.Instance.GetShareData().mReverseInput1P) {

            // These differences must be taken before the caches are overwritten, since afterwards
            // the comparisons would always be equal.
            bool engRefresh = (mCacheEng != Global.Instance.IsEnglish());
            bool directionRefresh = (mCacheSlingReverse != Global.Instance.GetShareData().mReverseInput1P);

            mCacheRoundNum = Global.Instance.GetPlaySD().mRoundNum;
            mCacheEng = Global.Instance.IsEnglish();
            mCacheSlingReverse = Global.Instance.GetShareData().mReverseInput1P;

            bool isEng = mCacheEng;
            BF_SCORE_LABEL.UpdateString(isEng ? "      HOW TO PLAY" : "        ｱｿﾋﾞｶﾀ");

            // 1の時はシーン開始直後でFlashの必要なし.
            if (mCacheRoundNum > 1 && false == engRefresh && false == directionRefresh) {
                // The flash and start sound mark a new lesson only. A redraw caused by a language
                // or direction change stays silent, even when the round changed at the same time.
                DoFlash();
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_GAME_START);
            }

            if (mCacheRoundNum > 5) {
                BF_SCORE_VALUE.UpdateString("");
            } else {
                BF_SCORE_VALUE.UpdateString("");
            }
            // The numeric strings are placeholders that each case overwrites.
            string[] msg = new string[] {"1", "2", "3", "4", "5", "6"};
            // Cases 1 to 5 set the progress counter and lesson lines, and 6 sets the closing
            // message. The English lines for rounds 1 and 3 and the Japanese line for round 3
            // depend on the reversed-input setting, which is why a direction change forces a
            // redraw.
            switch (mCacheRoundNum) {
            case 1:
                msg[0] = "1 / 5";
                if (isEng) {
                    msg[1] = "TO MOVE RIGHT,";
                    msg[2] = mCacheSlingReverse ? "SWIPE TO THE RIGHT." : "SWIPE TO THE LEFT.";
                    msg[3] = "";
                    msg[4] = "YOU MOVE AND ATTACK AT ONCE.";
                    msg[5] = "";
                } else {
                    msg[1] = "ｶﾞﾒﾝｦ ﾀｯﾁ ｼﾀﾏﾏ ﾋｯﾊﾟﾘ";
                    msg[2] = "ﾊﾅｽﾄ ｺｳｹﾞｷ ﾃﾞｷﾙﾉｼﾞｬ ";
                    msg[3] = "";
                    msg[4] = "ｻﾕｳﾆ ﾋｯﾊﾟｯﾃ ﾜｼｦ ｺｳｹﾞｷ ｼﾃﾐﾖ";
                    msg[5] = "";
                }
                break;

            case 2:
                msg[0] = "2 / 5";
                if (isEng) {
                    msg[1] = "I'M GOING TO RUN FROM YOU.";
                    msg[2] = "CHASE AFTER ME AND ATTACK.";
                    msg[3] = "";
                    msg[4] = "";
                    msg[5] = "";
                } else {
                    msg[1] = "ﾓﾁﾛﾝ ｱｲﾃﾓ ｳｺﾞｲﾃ ｵﾙｿﾞ  ";
                    msg[2] = "ｼｯｶﾘ ﾈﾗｯﾃ ｺｳｹﾞｷ ｽﾙﾉｼﾞｬ";
                    msg[3] = "";
                    msg[4] = "ﾎﾚﾎﾚ, ｺｳｹﾞｷｦ ｱﾃﾃﾐﾖ !!";
                    msg[5] = "";
                }
                break;

            case 3:
                msg[0] = "3 / 5";
                if (isEng) {
                    msg[1] = "TO ATTACK UP,";
                    msg[2] = mCacheSlingReverse ? "SWIPE UP." : "SWIPE DOWN.";
                    msg[3] = "";
                    msg[4] = "";
                    msg[5] = "";
                } else {
                    msg[1] = mCacheSlingReverse ? "ｿｼﾃ, ｳｴﾆ ﾋｯﾊﾟﾚﾊﾞ            " : "ｿｼﾃ, ｼﾀﾆ ﾋｯﾊﾟﾚﾊﾞ            ";
                    msg[2] = "ｼﾞｬﾝﾌﾟｼﾃ ｳｴﾆ ｺｳｹﾞｷ ﾃﾞｷﾙﾉｼﾞｬ.";
                    msg[3] = "";
                    msg[4] = "ﾄﾞｳｼﾞｬ, ｺｺﾏﾃﾞ ﾄﾄﾞｸｶ ?";
                    msg[5] = "";
                }
                break;

            case 4:
                msg[0] = "4 / 5";
                if (isEng) {
                    msg[1] = "I WILL MOVE A BIT FASTER.";
                    msg[2] = "DON'T FORGET TO DOUBLE JUMP !";
                    msg[3] = "";
                    msg[4] = "";
                    msg[5] = "";
                } else {
                    msg[1] = "ｼﾞｯｻｲﾉ ﾊﾞﾄﾙﾃﾞﾊ      ";
                    msg[2] = "ｱｲﾃﾊ ﾒｯﾁｬ ﾊﾔｸ ｳｺﾞｸｿﾞ";
                    msg[3] = "";
                    msg[4] = "2ﾀﾞﾝ ｼﾞｬﾝﾌﾟﾓ ﾂｶｯﾃ ﾐﾙﾉｼﾞｬ";
                    msg[5] = "";
                }
                break;

            case 5:
                msg[0] = "5 / 5";
                if (isEng) {
                    msg[1] = "PLEASE ACT AS YOU WISH.";
                    msg[2] = "THERE ARE FIVE DIRECTIONS:";
                    msg[3] = "UP, UP SIDEWAYS, SIDEWAYS,";
                    msg[4] = "DOWN SIDEWAYS AND DOWN.";
                    msg[5] = "";
                } else {
                    msg[1] = "ｺｳｹﾞｷﾉ ｼｭﾙｲﾊ ｵﾖｿ 5ｺｼﾞｬ";
                    msg[2] = "ｳｴ, ﾅﾅﾒｳｴ, ｻﾕｳ, ﾅﾅﾒｼﾀ, ｼﾀ";
                    msg[3] = "";
                    msg[4] = "ｲﾛｲﾛﾅ ｺｳｹﾞｷｦ ﾀﾒｼﾃﾐﾙﾉｼﾞｬ";
                    msg[5] = "";
                }
                break;
            case 6:
                if (isEng) {
                    msg[0] = "CONGRATULATIONS !";
                    msg[1] = "THE TUTORIAL IS NOW OVER.";
                    msg[2] = "";
                    msg[3] = "PLEASE PRESS THE EXIT BUTTON";
                    msg[4] = "TO START THE GAME.";
                    msg[5] = "";
                } else {
                    msg[0] = "ｵｼﾏｲ";
                    msg[1] = "ｸﾞﾌｯ... ｽﾊﾞﾗｼｲｿﾞ";
                    msg[2] = "ﾓｳ ｵｼｴﾙｺﾄﾊ ﾅｲ !!";
                    msg[3] = "";
                    msg[4] = "EXIT ｼﾃ ｹﾞｰﾑｦ ﾊｼﾞﾒﾙﾉｼﾞｬ";
                    msg[5] = "";
                }
                break;

            default:
                // Any other round number shows one fixed Japanese line and blanks the rest.
                msg = new string[] {"ﾚﾝｼｭｳ ｵｼﾏｲ", "", "", "", "", ""};
                break;
            }

            // Index 0 goes to the round text; then come max combo, coin, time bonus, life bonus
            // and continue. This is not the order SetScoreLabel uses for those objects.
            BF_ROUND.UpdateString(msg[0]);
            BF_SCORE_MAXCOMBO.UpdateString(msg[1]);
            BF_SCORE_COIN.UpdateString(msg[2]);
            BF_SCORE_TIMEBONUS.UpdateString(msg[3]);
            BF_SCORE_LIFEBONUS.UpdateString(msg[4]);
            BF_SCORE_CONTINUE.UpdateString(msg[5]);
        }
    }

    private void UpdateArcadeScoreBoard(float deltaTime) {
        // The round text changes only with the round. When the round equals EncountMaster's total
        // it shows FINAL ROUND; otherwise, for example, round 3 shows "ROUND 3".
        if (mCacheRoundNum != Global.Instance.GetPlaySD().mRoundNum) {
            mCacheRoundNum = Global.Instance.GetPlaySD().mRoundNum;
            if (mCacheRoundNum == EncountMaster.GetTotalRoundNum()) {
                BF_ROUND.UpdateString("FINAL ROUND");
            } else {
                BF_ROUND.UpdateString("ROUND " + mCacheRoundNum);
            }
        }

        bool totalFlg = false;
        // Walks every detail id from 0 up to NUM. On the first pass every id is new, so every line
        // and the total are drawn.
        for (int i = 0; i < (int)ScoreDetailId.ID.NUM; ++i) {
            ScoreDetailId.ID id = (ScoreDetailId.ID)i;
            if (UpdateCacheScore(id, Global.Instance.GetPlaySD().GetScoreDetailValue(id))) {
                totalFlg = true;
                SetScoreLabel(id, GetCacheScore(id));
            }
        }
        // The total is recomputed by play data only when at least one detail changed.
        if (totalFlg) {
            BF_SCORE_VALUE.UpdateString(Global.Instance.GetPlaySD().CalcTotalScore() + "pt");
        }
    }

    private void UpdateEndlessScoreBoard(float deltaTime) {
        if (mCacheRoundNum != Global.Instance.GetPlaySD().mRoundNum) {
            mCacheRoundNum = Global.Instance.GetPlaySD().mRoundNum;
            BF_ROUND.UpdateString("");

            // Endless shows one less than the current round number, so round 4 gives "3pt"; the
            // round text is blanked.
            int score = mCacheRoundNum - 1;
            BF_SCORE_VALUE.UpdateString(score.ToString() + "pt");
        }
    }

    private void UpdateVsScoreBoard(float deltaTime) {
        if (mSingleVsFlg) {
            // Two decimals, so 7.126 seconds shows "7.13".
            BF_SCORE_VALUE.UpdateString(string.Format("{0:0.00}", mPlayTime));
        }
    }

    //--------------------------------

    private void DoFlash() {
        // Restarts the fade at full length; UpdateScoreBoard lowers the opacity and hides the
        // overlay when the fade ends.
        mFlashTime = FLASH_TIME;
        IMG_FLASH.gameObject.SetActive(true);
    }
}
