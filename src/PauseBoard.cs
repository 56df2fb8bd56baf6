/*
 * Pause menu for one player side, chosen by IS_1P, that lets the player change sling direction and
 * sling range or give up. Opening needs the world manager to allow a menu; it then fills the
 * labels in English or the other language and refreshes both button groups from the shared data.
 * The setters write straight into that player's shared fields, and closing copies the 1P values
 * into system save data. Button state is shown by opacity: the chosen option at full, the others
 * at DISABLE_OPACITY.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PauseBoard : MonoBehaviour
{
    private const float DISABLE_OPACITY = 0.25f;

    public bool IS_1P;
    public WorldManager WORLD_MANAGER;
    public GameObject BOARD;
    public BitmapFont BF_DIRECTION;
    public Button BTN_DIRECTION_NORMAL;
    public Button BTN_DIRECTION_REVERSE;
    public List<Button> BTN_LIST_RANGE;
    public BitmapFont BF_RANGE;
    public BitmapFont BF_GIVEUP;

    /// <summary>
    /// Tracks whether the board is open; SwitchPauseBoard decides between opening and closing from
    /// this flag.
    /// </summary>
    private bool mOpenFlg = false;

    public void OpenPauseBoard()
    {
        if (WORLD_MANAGER.IsAbleOpenMenu())
        {
            mOpenFlg = true;

            BOARD.SetActive(true);
            bool isEn = Global.Instance.IsEnglish();
            BF_DIRECTION.UpdateString(isEn ? "SLING DIRECTION" : "ﾋｯﾊﾟﾙ ﾎｳｺｳ");
            BF_RANGE.UpdateString(isEn ? "SLING RANGE" : "ﾋｯﾊﾟﾙ ﾅｶﾞｻ");
            BF_GIVEUP.UpdateString(isEn ? "GIVE UP ?" : "ｷﾞﾌﾞｱｯﾌﾟ?");
            UpdateSlingDirectionButtons();
            UpdateSlingRangeButtons();

            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        }
        else
        {
            // When the world manager refuses, nothing opens and mOpenFlg stays false; only a
            // cancel sound plays.
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_CANCEL);
        }
    }

    public void ClosePauseBoard()
    {
        mOpenFlg = false;

        BOARD.SetActive(false);

        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);

        //1Pの場合はデータ変更を検知して保存
        if (IS_1P)
        {
            // Only values that differ are copied, and the save runs at most once even when both
            // changed. 2P choices stay only in the shared data.
            bool saveFlg = false;
            if (Global.Instance.GetSystemSD().mSlingRange != Global.Instance.GetShareData().mSlingRange1P)
            {
                Global.Instance.GetSystemSD().mSlingRange = Global.Instance.GetShareData().mSlingRange1P;
                saveFlg = true;
            }
            if (Global.Instance.GetSystemSD().mReverseInputFlg != Global.Instance.GetShareData().mReverseInput1P)
            {
                Global.Instance.GetSystemSD().mReverseInputFlg = Global.Instance.GetShareData().mReverseInput1P;
                saveFlg = true;
            }

            if (saveFlg)
            {
                Global.Instance.SaveSystemSD();
            }
        }
    }

    public void SwitchPauseBoard()
    {
        if (IsOpenPauseBoard())
        {
            ClosePauseBoard();
        }
        else
        {
            OpenPauseBoard();
        }
    }

    public bool IsOpenPauseBoard()
    {
        return mOpenFlg;
    }

    public void SetSlingDirection(bool reverse)
    {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        if (IS_1P)
        {
            // Writes only the shared data; for 1P it reaches the system save data when the board
            // closes.
            Global.Instance.GetShareData().mReverseInput1P = reverse;
        }
        else
        {
            Global.Instance.GetShareData().mReverseInput2P = reverse;
        }
        UpdateSlingDirectionButtons();
    }

    public void SetSlingRange(int value)
    {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        if (IS_1P)
        {
            Global.Instance.GetShareData().mSlingRange1P = value;
        }
        else
        {
            Global.Instance.GetShareData().mSlingRange2P = value;
        }
        UpdateSlingRangeButtons();
    }

    public void DoGiveup()
    {
        // WORLD_MANAGER.DoGiveup decides whether giving up goes ahead. On success the board
        // closes, which also plays the button sound and, for 1P, stores any changed settings.
        if (WORLD_MANAGER.DoGiveup(IS_1P))
        {
            ClosePauseBoard();
        }
        else
        {
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_SLASH);
        }
    }

    private void UpdateSlingDirectionButtons()
    {
        bool reverse = IS_1P ? Global.Instance.GetShareData().mReverseInput1P : Global.Instance.GetShareData().mReverseInput2P;
        if (reverse)
        {
            MyImageUtil.SetOpacity(BTN_DIRECTION_NORMAL.image, DISABLE_OPACITY);
            MyImageUtil.SetOpacity(BTN_DIRECTION_REVERSE.image, 1.0f);
        }
        else
        {
            MyImageUtil.SetOpacity(BTN_DIRECTION_NORMAL.image, 1.0f);
            MyImageUtil.SetOpacity(BTN_DIRECTION_REVERSE.image, DISABLE_OPACITY);
        }
    }

    private void UpdateSlingRangeButtons()
    {
        // Lights the first value buttons: with value 3, buttons 0 to 2 are at full opacity and the
        // rest are dimmed, so the row reads as a level.
        int value = IS_1P ? Global.Instance.GetShareData().mSlingRange1P : Global.Instance.GetShareData().mSlingRange2P;
        for (int i = 0; i < BTN_LIST_RANGE.Count; i++)
        {
            MyImageUtil.SetOpacity(BTN_LIST_RANGE[i].image, (i < value) ? 1.0f : DISABLE_OPACITY);
        }
    }
}
