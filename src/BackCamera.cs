/*
 * On wake, copies the background colour held by the Global singleton onto this object's Camera,
 * and does nothing if the object has no Camera.
 */
using UnityEngine;

// 背景用のカメラ
public class BackCamera : MonoBehaviour
{
    // Use this for initialization
    void Awake ()
    {
        // バトル画面に入ったらGlobalManagerから取得してBackgroundColorを自分に設定する
        Camera camera = GetComponent<Camera>();
        if(camera != null)
        {
            camera.backgroundColor = Global.Instance.GetBackgroundColor();
        }
    }
}
