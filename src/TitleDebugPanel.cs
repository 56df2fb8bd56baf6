/*
 * A title-screen panel that toggles the debug and language flags kept in Global and deletes all
 * save data. It shows one of two groups depending on the debug flag, and labels the language
 * button with the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleDebugPanel : MonoBehaviour {

    public GameObject ON_GROUP;
    public GameObject OFF_GROUP;
    public Button BTN_LANGUAGE;

    //=========================================================================
    // A HOOK FOR OVERRIDE
    //=========================================================================
    private void Start() {
        // The two groups are set to opposite states, so one is shown and the other hidden.
        ON_GROUP.SetActive(Global.Instance.IsDebug());
        OFF_GROUP.SetActive(!Global.Instance.IsDebug());
        UpdateLangButtonLabel();
    }

    //=========================================================================
    // MY FUNCTIONS
    //=========================================================================
    public void DoSwitchDebugFlg() {
        Global.Instance.SetDebugFlg(!Global.Instance.IsDebug());
        ON_GROUP.SetActive(Global.Instance.IsDebug());
        OFF_GROUP.SetActive(!Global.Instance.IsDebug());
    }
    public void DoSwitchLanguage() {
        Global.Instance.SetEnglishFlg(!Global.Instance.IsEnglish());
        UpdateLangButtonLabel();
    }

    public void DoResetSaveData() {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        // The button sound plays before the save data is deleted; nothing on the panel is
        // refreshed afterwards.
        Global.Instance.DeleteAllSaveData();
    }

    private void UpdateLangButtonLabel() {
        Text text = BTN_LANGUAGE.GetComponentInChildren<Text>();
        // A button with no child Text keeps its current label.
        if (text != null) {
            text.text = Global.Instance.IsEnglish() ? "Eng" : "日本";
        }
    }

}
