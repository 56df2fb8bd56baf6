/*
 * Drives the battle camera. On wake it fits the viewport to a 4:3 area anchored at mid-screen and
 * applies a base zoom. SetZoomRatio shrinks the orthographic size and widens the range the camera
 * may pan. MoveCamera maps 0–1 position ratios onto that range, so the last zoom set determines
 * how far a move can go.
 */
using UnityEngine;

// 見たままです !!
public class MainCamera : MonoBehaviour
{
    //----------------------------------------
    // 定数

    // 縦横比率(取得した領域に当てはまらない場合、表示は切れる)
    private const float ASPECT_X = 4.0f;
    private const float ASPECT_Y = 3.0f;

    // 移動できる左右限界(カメラが端に行ったときの誤差を考慮してるのでマイナスもあります)
    private const float EDGE_LEFT = -0.05f;
    private const float EDGE_RIGHT = 0.05f;
    private const float EDGE_BOTTOM = 0.0f;
    private const float EDGE_TOP = 0.0f;

    // ズームはサイズ比率 × 15%
    private const float ZOOM_RATIO_RATIO = 0.15f;

    //----------------------------------------
    // フィールド

    // コンポーネント
    private Camera mCamera;

    // true:画面上側(縦が16超える時は上寄りに) false:画面下側(縦が16超える時は下寄りに)
    public bool POS_TOP = true;

    // 現在のズーム値
    private float mZoomRatioX = ZOOM_RATIO_RATIO;
    /// <summary>
    /// These fields start at 0.15 and are rewritten by SetZoomRatio. MoveCamera reads them to size
    /// its pan range.
    /// </summary>
    private float mZoomRatioY = ZOOM_RATIO_RATIO;

    // 初期化/////////////////////////////////////////////
    void Awake()
    {
        resetAspect();
        // A ratio of 1 gives a zoom of 0.15 on each axis, so orthographicSize becomes 0.45.
        SetZoomRatio(1.0f);
    }

    // 更新処理////////////////////////////////////////////
    void Update()
    {
    }

    // ズーム比率をセット
    public void SetZoomRatio(float ratio)
    {
        mZoomRatioX = ratio * ZOOM_RATIO_RATIO;
        mZoomRatioY = ratio * ZOOM_RATIO_RATIO;

        if (mCamera == null)
        {
            mCamera = GetComponent<Camera>();
        }

        if (mCamera != null)
        {
            // A larger ratio zooms in by shrinking the orthographic size. At ratio 4 the size
            // reaches 0.
            mCamera.orthographicSize = 0.6f - mZoomRatioY;
        }
    }

    /// <summary>
    /// カメラ移動
    /// </summary>
    /// <param name="posRatioX"> 範囲は 0～1.0f / 0.5fが中心 / 0.0fが左端 / 1.0fが右端</param>
    /// <param name="posRatioY"> 範囲は 0～1.0f / 0.5fが中心 / 0.0fが下端 / 1.0fが上端</param>
    public void MoveCamera(float posRatioX, float posRatioY)
    {
        Vector3 pos = this.transform.localPosition;

        // X座標を移動する
        if(posRatioX < 0.0f)
        {
            posRatioX = 0.0f;
        }
        else if (posRatioX > 1.0f)
        {
            posRatioX = 1.0f;
        }

        // 近づいたときの微調整
        if(posRatioX < 0.2f)
        {
            // After clamping, the ratio falls into dead zones. Below 0.2 it pins left, 0.35–0.65
            // holds centre, above 0.8 pins right, and the bands between ramp linearly. For
            // example, 0.3 becomes 0.1 / 0.15 × 0.5 ≈ 0.33.
            posRatioX = 0.0f;
        }
        else if(posRatioX < 0.35f)
        {
            posRatioX = (posRatioX - 0.2f) / 0.15f * 0.5f;
        }
        else if(posRatioX > 0.8f)
        {
            posRatioX = 1.0f;
        }
        else if(posRatioX > 0.65f)
        {
            posRatioX = 0.5f + (posRatioX - 0.65f) / 0.15f * 0.5f;
        }
        else
        {
            posRatioX = 0.5f;
        }

        float rightLength = EDGE_RIGHT + mZoomRatioX;
        float leftLength = EDGE_LEFT - mZoomRatioX;
        float allRange = rightLength - leftLength;

        // With zoom ratio 1, x spans −0.2 to 0.2, so 0.33 places the camera at about −0.067.
        pos.x = leftLength + allRange * posRatioX;

        // Y座標を移動する ※ Zoom上限によって移動制限が設けられる
        if (posRatioY > 1.0f)
        {
            posRatioY = 1.0f;
        }
        else if(posRatioY < 0.5f)
        {
            // Inputs below 0.5 pin the camera to the bottom, and 0.5–1.0 is stretched to 0–1, so
            // 0.75 becomes 0.5.
            posRatioY = 0.0f;
        }
        else // 0.5～1.0
        {
            posRatioY = (posRatioY - 0.5f) * 2;
        }

        float topLength = mZoomRatioY;
        float bottomLength = 0.0f - mZoomRatioY;
        float allYRange = topLength - bottomLength;

        // Y spans ±zoom, so with a zoom of 0.15 a ratio of 0.5 gives y = 0.
        pos.y = 0.0f - mZoomRatioY + (allYRange * posRatioY);

        this.transform.localPosition = pos;
    }

    //----------------------------------------
    // プライベート
    // アスペクト比設定処理

    // アスペクト比を再計算する
    void resetAspect()
    {
        if (mCamera == null)
        {
            mCamera = GetComponent<Camera>();
        }

        if (mCamera != null)
        {
            Rect r = calcAspect(ASPECT_X, ASPECT_Y);

            mCamera.rect = r;
        }
    }

    Rect calcAspect(float width, float height)
    {
        float target_aspect = width / height;
        float window_aspect = (float)Screen.width / (float)Screen.height;
        // scale_width compares the window shape to 4:3. On a 16:9 screen it is 1.778 / 1.333 ≈
        // 1.33.
        float scale_width = window_aspect / target_aspect;

        Rect rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

        // The viewport always fills the width. With POS_TOP it starts at vertical 0.5; otherwise
        // it ends at 0.5. Either way its height is scale_width.
        if (POS_TOP)
        {
            rect.x = 0;
            rect.y = 0.5f;
            rect.width = 1.0f;
            rect.height = scale_width;
        }
        else
        {
            rect.x = 0;
            rect.y = 0.5f - scale_width;
            rect.width = 1.0f;
            rect.height = scale_width;
        }

        return rect;
    }
}
