/*
 * Wipe that covers the screen before a scene load and uncovers it afterwards. CloseCurtain grows
 * the curtain's x scale from 0 to 1, holds it, then loads the next scene. OpenCurtain shrinks the
 * scale from 1 to 0 and then deactivates the object. The static fields carry the side, unit face
 * and play time text across the load, so the next scene's curtain can show the same picture.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneChangeCurtain : MonoBehaviour
{
    private const float ACTION_TIME = 0.2f;
    private const float STAY_TIME = 0.5f;

    public Image IMG_CURTAIN;
    public GameObject PIC_GROUP;
    public Image IMG_UNIT_FACE;
    public BitmapFont BF_PLAY_TIME;

    /// <summary>
    /// Static so they survive SceneManager.LoadScene, unlike the instance fields.
    /// </summary>
    private static bool smLeftFlg = true;
    private static UnitId.ID smUnitId;
    private static string smPlayTime = "";
    private float mActionTime = 0.0f;
    private bool mOpenFlg = true;
    private string mNextSceneName = "";

    // Update is called once per frame
    private void Update()
    {
        if (0.0f < mActionTime)
        {
            bool flg = false;
            mActionTime -= Time.deltaTime;
            if (mActionTime <= 0.0f)
            {
                mActionTime = 0.0f;
                flg = true;
            }

            float scale;
            if (mOpenFlg)
            {
                scale = mActionTime / ACTION_TIME;
            }
            else
            {
                // Closing runs for 0.7 seconds. During the first 0.2, offsetTime falls from 0.2 to
                // 0 and the scale rises from 0 to 1; it then stays at 1 for the 0.5 second hold.
                float offsetTime = mActionTime - STAY_TIME;
                if (offsetTime < 0.0f)
                {
                    offsetTime = 0.0f;
                }
                scale = 1.0f - (offsetTime / ACTION_TIME);
            }
            MyGameobjectUtil.SetLocalScaleX(IMG_CURTAIN.gameObject, scale);

            if (flg)
            {
                if (mOpenFlg)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    // With an empty name, the curtain stays closed and no scene is loaded.
                    if (mNextSceneName != "")
                    {
                        SceneManager.LoadScene(mNextSceneName);
                    }
                }
            }
        }
    }

    public void OpenCurtain()
    {
        // Uses the opposite sign from CloseCurtain for the same side, so the opening wipe mirrors
        // the closing one.
        MyGameobjectUtil.SetLocalScaleX(gameObject, smLeftFlg ? 1.0f : -1.0f);
        MyGameobjectUtil.SetLocalScaleX(PIC_GROUP, smLeftFlg ? 1.0f : -1.0f);

        ChangeUnitFace(smUnitId);
        BF_PLAY_TIME.UpdateString(smPlayTime);

        mActionTime = ACTION_TIME;
        mOpenFlg = true;
        MyGameobjectUtil.SetLocalScaleX(IMG_CURTAIN.gameObject, 1.0f);

        gameObject.SetActive(true);
    }

    public void CloseCurtain(bool left, UnitId.ID unitId, int playTimeSec, string nextSceneName)
    {
        smLeftFlg = left;
        MyGameobjectUtil.SetLocalScaleX(gameObject, smLeftFlg ? -1.0f : 1.0f);
        MyGameobjectUtil.SetLocalScaleX(PIC_GROUP, smLeftFlg ? -1.0f : 1.0f);

        mNextSceneName = nextSceneName;
        smUnitId = unitId;
        ChangeUnitFace(smUnitId);
        // Shows hours and minutes and drops seconds: 3725 seconds gives "PLAY TIME 01:02".
        smPlayTime = string.Format("PLAY TIME {0:D2}:{1:D2}", (playTimeSec / 3600), ((playTimeSec / 60) % 60));
        BF_PLAY_TIME.UpdateString(smPlayTime);

        mActionTime = ACTION_TIME + STAY_TIME;
        mOpenFlg = false;
        MyGameobjectUtil.SetLocalScaleX(IMG_CURTAIN.gameObject, 0.0f);

        gameObject.SetActive(true);
    }

    private void ChangeUnitFace(UnitId.ID id)
    {
        // ZERO hides the picture instead of loading a sprite.
        if (id == UnitId.ID.ZERO)
        {
            IMG_UNIT_FACE.gameObject.SetActive(false);
            return;
        }

        IMG_UNIT_FACE.gameObject.SetActive(true);

        UnitParamData param = UnitParamMaster.GetParam(id);
        Sprite[] unitFaceSprites = Resources.LoadAll<Sprite>("Sprites/unit_pose");
        IMG_UNIT_FACE.sprite = unitFaceSprites[param.mFaceIndex];
    }
}
