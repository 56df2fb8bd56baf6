/*
 * One unit slot on the unit selection screen. It shows the unit's face, greyed out while ranking
 * data reports the unit locked. When pressed, it hands the unit to the select panel as a normal or
 * a locked choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitChoiceButton : MonoBehaviour {

    public UnitSelectPanel UNIT_SELECT_PANEL;
    public Image IMG_UNIT;

    //---------------------------------
    private UnitId.ID mUnitId;
    private bool mUnlockFlg = false;
    //=========================================================================
    // MY FUNCTIONS
    //=========================================================================
    public UnitId.ID GetUnitId() {
        return mUnitId;
    }

    public void SetUnitId(UnitId.ID id) {
        // Passing the same id again skips the sprite load and the unlock check.
        if (mUnitId == id) { 
            return; 
        }
        mUnitId = id;
        
        UnitParamData unitParam = UnitParamMaster.GetParam(id);
        Sprite[] sprs = Resources.LoadAll<Sprite>("Sprites/unit_face");
        IMG_UNIT.sprite = sprs[unitParam.mFaceIndex];

        UpdateUnlockState();
    }

    public void SetButtonColor(Color color) {
        Image img = GetComponent<Image>();
        if (img != null) {
            img.color = color;
        }
    }


    public void UpdateUnlockState() {
        // The lock state is read only here, so call this again after unlock data changes;
        // ButtonAction uses the stored flag.
        mUnlockFlg = Global.Instance.GetRankingSD().CheckUnlock(mUnitId);
        IMG_UNIT.color = ColorMaster.GetColor(mUnlockFlg ? ColorId.ID.WHITE : ColorId.ID.GRAY);
    }

    public void ButtonAction() {
        // Only unlocked units are selected; a locked one gets the miss sound and the panel's
        // locked-unit handling.
        if (mUnlockFlg) {
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
            UNIT_SELECT_PANEL.SelectUnit(mUnitId, false);

        } else {
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MISS);
            UNIT_SELECT_PANEL.SelectLockedUnit(mUnitId);
        }
    }
}
