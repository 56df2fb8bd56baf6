/*
 * Each time the object is enabled, this component grows the object's local scale from zero toward
 * BASE_SCALE over ACTION_TIME seconds, after an optional DELAY_TIME. OnEnable resets both
 * countdowns and collapses the chosen axes to zero. Update then rebuilds the scale every frame
 * from how much of the action time has passed. EFFECT_TYPE picks the axes and the curve, and ZERO
 * or any unlisted value leaves the transform untouched.
 */
using UnityEngine;

public class OnEnableEffector : MonoBehaviour
{
    public enum TYPE
    {
        ZERO = 0,
        SCALE_X,
        SCALE_Y,
        SCALE_XY,
        SCALE_XY_NYON,
    }

    public TYPE EFFECT_TYPE = TYPE.ZERO;
    public float BASE_SCALE = 1.0f;
    public float ACTION_TIME = 4.0f;
    public float DELAY_TIME = 0.0f;

    /// <summary>
    /// Working copies of DELAY_TIME and ACTION_TIME, reloaded on every enable so the effect replays
    /// each time the object is switched on.
    /// </summary>
    private float mDelayTime = 0.0f;
    private float mActionTime = 0.0f;

    // Use this for initialization
    private void OnEnable()
    {
        mDelayTime = DELAY_TIME;
        mActionTime = ACTION_TIME;

        switch (EFFECT_TYPE)
        {
            case TYPE.SCALE_X:
                {
                    SetScaleX(0.0f);
                }
                break;
            case TYPE.SCALE_Y:
                {
                    SetScaleY(0.0f);
                }
                break;
            case TYPE.SCALE_XY:
                {
                    SetScaleXY(0.0f, 0.0f);
                }
                break;
            case TYPE.SCALE_XY_NYON:
                {
                    SetScaleXY(0.0f, 0.0f);
                }
                break;
            default:
                {
                    // Zero action time makes Update return at once, so ZERO leaves the scale as it
                    // was.
                    mActionTime = 0.0f;
                }
                break;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // Covers a finished effect, the ZERO type and a non-positive ACTION_TIME, which also keeps
        // the divisions by ACTION_TIME below from running with zero.
        if (mActionTime <= 0.0f) return;

        float deltaTime = Time.deltaTime;

        // While delaying, the axes keep the zero scale set in OnEnable; the frame that ends the
        // delay still returns, so growing starts on the next frame.
        if (mDelayTime > 0.0f)
        {
            mDelayTime -= deltaTime;
            return;
        }

        mActionTime -= deltaTime;

        if (mActionTime < 0.0f)
        {
            mActionTime = 0.0f;
        }

        switch (EFFECT_TYPE)
        {
            case TYPE.SCALE_X:
                {
                    // Linear growth: with ACTION_TIME 4 and 1 second left, the scale is BASE_SCALE
                    // * 0.75.
                    float scale = BASE_SCALE * (1.0f - (mActionTime / ACTION_TIME));
                    SetScaleX(scale);
                }
                break;
            case TYPE.SCALE_Y:
                {
                    float scale = BASE_SCALE * (1.0f - (mActionTime / ACTION_TIME));
                    SetScaleY(scale);
                }
                break;
            case TYPE.SCALE_XY:
                {
                    float scale = BASE_SCALE * (1.0f - (mActionTime / ACTION_TIME));
                    SetScaleXY(scale, scale);
                }
                break;
            case TYPE.SCALE_XY_NYON:
                {
                    // Ratio runs from 0 to 1. The quarter sine rises to 1, and the half sine adds
                    // a bump that is 0 at both ends, so the scale overshoots and then settles. At
                    // ratio 0.8 the scale is 0.951 + 0.2 * 0.588, about 1.07 times BASE_SCALE; at
                    // ratio 1 it is exactly BASE_SCALE.
                    float ratio = 1.0f - (mActionTime / ACTION_TIME);
                    float scaleRatio1 = Mathf.Sin((Mathf.PI * 0.5f) * ratio) * 1.0f;
                    float scaleRatio2 = Mathf.Sin(Mathf.PI * ratio) * 0.2f;
                    float scale = BASE_SCALE * (scaleRatio1 + scaleRatio2);
                    SetScaleXY(scale, scale);
                }
                break;
            default:
                {
                    mActionTime = 0.0f;
                }
                break;
        }
    }

    /// <summary>
    /// Reads the current local scale, replaces one component and writes it back, so the other axis
    /// keeps its value.
    /// </summary>
    private void SetScaleY(float scaleY)
    {
        Vector2 scale = gameObject.transform.localScale;
        scale.y = scaleY;
        gameObject.transform.localScale = scale;
    }

    private void SetScaleX(float scaleX)
    {
        Vector2 scale = gameObject.transform.localScale;
        scale.x = scaleX;
        gameObject.transform.localScale = scale;
    }

    private void SetScaleXY(float scaleX, float scaleY)
    {
        Vector2 scale = gameObject.transform.localScale;
        scale.x = scaleX;
        scale.y = scaleY;
        gameObject.transform.localScale = scale;
    }
}
