/*
 * Each button is one step of a volume bar and holds a level for either background music or sound
 * effects. It is sized by that level. When pressed, it stores the level in the system save data,
 * applies it to the audio manager and asks the option scene manager to refresh that bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionVolumeButton : MonoBehaviour
{
    private const float SCALE_START_Y = 8.0f;
    private const float SCALE_INTERVAL = 1.0f;

    public OptionSceneManager OPTION_SCENE_MANAGER;

    private bool mIsBgmType = false;
    private int mValue = 1;

    public void InitOptionVolumeButton(bool isBgmType, int value)
    {
        mIsBgmType = isBgmType;
        mValue = value;

        RectTransform trans = GetComponent<RectTransform>();
        if (trans != null)
        {
            Vector2 rectSize = trans.sizeDelta;
            // Height grows by one unit per level: value 1 gives 9 and value 6 gives 14.
            rectSize.y = SCALE_START_Y + (SCALE_INTERVAL * value);
            trans.sizeDelta = rectSize;
        }
    }

    public void SetButtonOpacity(float opacity)
    {
        Image img = GetComponent<Image>();
        if (img != null)
        {
            Color color = img.color;
            color.a = opacity;
            img.color = color;
        }
    }

    public int GetValue()
    {
        return mValue;
    }

    public void BtnAction()
    {
        if (mIsBgmType)
        {
            Global.Instance.GetSystemSD().mVolumeBgm = mValue;
            // Level 1 maps to volume 0 and each level above it adds 0.1, so level 6 gives 0.5.
            AudioManager.Instance.SetBgmVolume((mValue - 1) * 0.1f);
            OPTION_SCENE_MANAGER.UpdateBgmVolumeButtons();
        }
        else
        {
            Global.Instance.GetSystemSD().mVolumeSe = mValue;
            AudioManager.Instance.SetSeVolume((mValue - 1) * 0.1f);
            OPTION_SCENE_MANAGER.UpdateSeVolumeButtons();
        }

        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
    }
}
