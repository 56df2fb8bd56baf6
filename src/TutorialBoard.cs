/*
 * A tutorial settings board offering language and input-direction choices. Each button handler
 * plays a sound, writes the setting to Global and then redraws its buttons. The direction setting
 * is also read by the tutorial text on ScoreBoard, which redraws when it changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialBoard : MonoBehaviour {

    public BitmapFont BF_LANGUAGE;
    public Button BTN_LANG_ENG;
    public BitmapFont BF_LABEL_LANG_ENG;
    public Button BTN_LANG_JPN;
    public BitmapFont BF_LABEL_LANG_JPN;

    public BitmapFont BF_DIRECTION;
    public Button BTN_DIRECTION_NORMAL;
    public Button BTN_DIRECTION_REVERSE;

    //=========================================================================
    // A HOOK FOR OVERRIDE
    //=========================================================================
    private void Start() {
        BF_LANGUAGE.UpdateString("LANGUAGE");
        BF_LABEL_LANG_ENG.UpdateString("ENG");
        BF_LABEL_LANG_ENG.SetColor(ColorMaster.GetColor(ColorId.ID.BUTTON_TEXT));
        BF_LABEL_LANG_JPN.UpdateString("ﾆﾎﾝｺﾞ");
        BF_LABEL_LANG_JPN.SetColor(ColorMaster.GetColor(ColorId.ID.BUTTON_TEXT));
        UpdateLanguageButtonsState();
        UpdateDirectionButtonsState();
    }

    //=========================================================================
    // MY FUNCTIONS
    //=========================================================================

    public void SetEnglishFlg(bool flg) {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        Global.Instance.SetEnglishFlg(flg);
        UpdateLanguageButtonsState();
    }
    public void SetDirectionFlg(bool reverseFlg) {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        Global.Instance.GetShareData().mReverseInput1P = reverseFlg;
        // Shared data holds the live setting and system save data gets a copy, so both match after
        // each call.
        Global.Instance.GetSystemSD().mReverseInputFlg = Global.Instance.GetShareData().mReverseInput1P;
        UpdateDirectionButtonsState();
    }

    //------------------------------

    private void UpdateLanguageButtonsState() {
        // The button for the current language is disabled and drawn opaque, while the other is
        // clickable at half opacity. With English on, ENG shows at 1.0 and cannot be pressed, and
        // JPN shows at 0.5.
        BTN_LANG_ENG.interactable = !Global.Instance.IsEnglish();
        BTN_LANG_JPN.interactable = Global.Instance.IsEnglish();
        MyImageUtil.SetOpacity(BTN_LANG_ENG.image, BTN_LANG_ENG.interactable ? 0.5f : 1.0f);
        MyImageUtil.SetOpacity(BTN_LANG_JPN.image, BTN_LANG_JPN.interactable ? 0.5f : 1.0f);

        // The direction heading follows the language: English gives DIRECTION.
        BF_DIRECTION.UpdateString(BTN_LANG_JPN.interactable ? "DIRECTION" : "ﾋｯﾊﾟﾙ ﾎｳｺｳ");
    }
    private void UpdateDirectionButtonsState() {
        bool reverseFlg = Global.Instance.GetShareData().mReverseInput1P;
        // Only the button matching the current direction setting is shown.
        BTN_DIRECTION_NORMAL.gameObject.SetActive(!reverseFlg);
        BTN_DIRECTION_REVERSE.gameObject.SetActive(reverseFlg);
    }

}
