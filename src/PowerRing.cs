/*
 * Drag indicator for sling input. InputStart centres the ring at the touch point. InputMove turns
 * the offset between ring and finger into an angle in degrees and a power from 0 to 1. InputEnd
 * hides the display. The range setting sets how far the finger must travel for full power, and the
 * reverse setting combined with REFLECT decides whether the angle points away from or toward the
 * finger. UpdatePowerRing draws chips, circle and pointer scaled by the power.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PowerRing : MonoBehaviour
{
    private const int CHIP_NUM = 32;
    private const float DEG_INTERVAL = 360.0f / CHIP_NUM;
    private const float RADIUS = 30.0f;
    private const float BASE_SLING_RATIO = 1.0f / 30.0f;

    public GameObject PREFAB_CHIP;
    public GameObject GROUP;
    public Image CIRCLE;
    public Image POINTER;
    public bool IS_1P;
    public bool REFLECT = false;

    /// <summary>
    /// Filled on the first UpdatePowerRing call that reaches the threshold, then reused.
    /// </summary>
    private List<Image> LIST_CHIP;
    private float mInputDeg = 0.0f;
    private float mInputPower = 0.0f;
    private bool mReverseFlg = false;
    /// <summary>
    /// Range value the ratio was last computed for; the ratio is recomputed only when the player's
    /// range setting changes.
    /// </summary>
    private int mCacheRangeValue = 0;
    private float mSlingRatio = BASE_SLING_RATIO;

    // Use this for initialization
    private void Awake()
    {
        GROUP.SetActive(false);
    }

    public float GetInputDeg()
    {
        return mInputDeg;
    }

    public float GetInputPower()
    {
        return mInputPower;
    }

    public void InputStart(Vector2 pos)
    {
        int range = IS_1P ? Global.Instance.GetShareData().mSlingRange1P : Global.Instance.GetShareData().mSlingRange2P;
        if (mCacheRangeValue != range)
        {
            mCacheRangeValue = range;
            // A higher range gives a smaller ratio and a longer drag. Range 1 gives 0.05, so full
            // power at 20 units; range 10 gives 0.02, so full power needs 50 units.
            mSlingRatio = BASE_SLING_RATIO * (0.5f + (0.1f * (11 - range)));
        }

        transform.localPosition = pos;

        mInputDeg = 0.0f;
        mInputPower = 0.0f;
        UpdatePowerRing(mInputDeg, mInputPower);
    }

    public void InputMove(Vector2 pos)
    {
        mReverseFlg = IS_1P ? Global.Instance.GetShareData().mReverseInput1P : Global.Instance.GetShareData().mReverseInput2P;

        float diffX, diffY;
        // XOR: either setting alone flips the direction, and both together cancel out.
        bool reverse = REFLECT ^ mReverseFlg;
        
        if (reverse)
        {
            diffX = pos.x - transform.localPosition.x;
            diffY = pos.y - transform.localPosition.y;
        }
        else
        {
            diffX = transform.localPosition.x - pos.x;
            diffY = transform.localPosition.y - pos.y;
        }

        float rad = Mathf.Atan2(diffY, diffX);
        mInputDeg = rad * (180.0f / Mathf.PI);

        mInputPower = mSlingRatio * (Mathf.Sqrt(Mathf.Pow(diffX, 2.0f) + Mathf.Pow(diffY, 2.0f)));
        // Power above 1 is clamped to 1. If the finger is more than 1.5 / mSlingRatio away, the
        // ring moves along the same direction to stay exactly that far from it; for power between
        // 1 and 1.5 the new position equals the old one. With ratio 0.05, the ring starts
        // following beyond 30 units.
        if (1.0f < mInputPower)
        {
            float cutoffPower = mInputPower;
            if (1.5f < cutoffPower)
            {
                cutoffPower = 1.5f;
            }
            mInputPower = 1.0f;

            //はみ出し分切り捨て
            float posX = pos.x + ((cutoffPower * Mathf.Cos(rad)) / mSlingRatio) * (reverse ? -1 : 1);
            float posY = pos.y + ((cutoffPower * Mathf.Sin(rad)) / mSlingRatio) * (reverse ? -1 : 1);
            MyGameobjectUtil.SetLocalPositionXY(gameObject, posX, posY);
        }

        UpdatePowerRing(mInputDeg, mInputPower);
    }

    public void InputEnd(Vector2 pos)
    {
        // Only the display is cleared; GetInputDeg and GetInputPower still return the last values
        // from InputMove.
        UpdatePowerRing(0, 0);
    }

    public void UpdatePowerRing(float deg, float power)
    {
        if (power < GameConst.SLING_POWER_THRESHOLD)
        {
            GROUP.SetActive(false);
            return;
        }
        GROUP.SetActive(true);

        //チップ生成
        if (LIST_CHIP == null)
        {
            LIST_CHIP = new List<Image>();
            for (int i = 0; i < CHIP_NUM; i++)
            {
                GameObject chip = Instantiate(PREFAB_CHIP, Vector3.zero, Quaternion.identity);
                chip.transform.SetParent(GROUP.transform);
                // Every fourth chip starting at index 2 (2, 6, 10 and so on, 8 of 32) is full
                // width; the rest are half width.
                MyGameobjectUtil.SetLocalScaleXY(chip, (((i - 2) % 4) == 0) ? 1.0f : 0.5f, 1.0f);
                MyGameobjectUtil.SetLocalEulerZ(chip, i * DEG_INTERVAL);
                Image img = chip.GetComponent<Image>();
                LIST_CHIP.Add(img);
            }
        }

        //チップ配置
        for (int i = 0; i < CHIP_NUM; i++)
        {
            float rad = DEG_INTERVAL * i * Mathf.Deg2Rad;
            Vector2 chipPos = new Vector2(Mathf.Cos(rad) * RADIUS * power, Mathf.Sin(rad) * RADIUS * power);
            LIST_CHIP[i].transform.localPosition = chipPos;
            MyImageUtil.SetOpacity(LIST_CHIP[i], power);
        }

        //円配置
        MyGameobjectUtil.SetLocalScaleXY(CIRCLE.gameObject, power, power);
        MyImageUtil.SetOpacity(CIRCLE, power * 0.1f);

        //カーソル配置
        MyImageUtil.SetOpacity(POINTER, power);
        if (REFLECT)
        {
            // Only the drawn pointer is turned; the stored input angle is unchanged.
            deg += 180.0f;
        }
        MyGameobjectUtil.SetLocalPositionXY(POINTER.gameObject, Mathf.Cos(deg * Mathf.Deg2Rad) * RADIUS * power, Mathf.Sin(deg * Mathf.Deg2Rad) * RADIUS * power);
        MyGameobjectUtil.SetLocalEulerZ(POINTER.gameObject, deg);
        MyGameobjectUtil.SetLocalScaleXY(POINTER.gameObject, power, power);
    }
}
