/*
 * One line of the ranking list. It shows rank, name, score and the unit's face, and when flashFlg
 * is set it pulses the background opacity between 0.2 and 0.6 once per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingLineBoard : MonoBehaviour
{
    private const float FLASH_INTERVAL = 1.0f;
    private const float FLASH_MIN_OPACITY = 0.2f;
    private const float FLASH_MAX_OPACITY = 0.6f;
    private const float FLASH_DIFF_OPACITY = FLASH_MAX_OPACITY - FLASH_MIN_OPACITY;

    public Image IMG_BACK;
    public BitmapFont BF_LINE;
    public Image IMG_UNIT;

    private bool mFlashFlg = false;
    private float mFlashTime = 0.0f;

    // Update is called once per frame
    private void Update()
    {
        if (mFlashFlg)
        {
            mFlashTime -= Time.deltaTime;
            if (mFlashTime < 0.0f)
            {
                // mFlashTime starts at 0, so the first frame wraps it to FLASH_INTERVAL. The sine
                // is 0 at both ends and peaks at the midpoint, giving opacity 0.6 at 0.5 seconds.
                mFlashTime = FLASH_INTERVAL;
            }
            float opacity = FLASH_MIN_OPACITY + FLASH_DIFF_OPACITY * Mathf.Sin(Mathf.PI * (mFlashTime / FLASH_INTERVAL));
            MyImageUtil.SetOpacity(IMG_BACK, opacity);
        }
    }

    public void InitRankingLine(int rank, int score, UnitId.ID unitId, string name, bool flashFlg)
    {
        mFlashFlg = flashFlg;
        MyImageUtil.SetOpacity(IMG_BACK, FLASH_MIN_OPACITY);

        UnitParamData param = UnitParamMaster.GetParam(unitId);

        // A rank of 0 or less shows as "-". The name is padded on the right to 6 characters and
        // the score on the left to 4.
        string rankText = (rank > 0) ? "" + rank : "-";
        BF_LINE.UpdateString(string.Format("{0}. {1,-6} {2,4}pt", rankText, name, score));

        Sprite[] unitFaceSprites = Resources.LoadAll<Sprite>("Sprites/unit_face");
        IMG_UNIT.sprite = unitFaceSprites[param.mFaceIndex];
    }
}
