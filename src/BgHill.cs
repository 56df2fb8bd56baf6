/*
 * Makes the two hill clouds pulse in size together by scaling X and Y of both by the same factor
 * on an eight-second countdown cycle.
 */
using UnityEngine;

/// <summary>
/// 背景 
/// 丘
/// </summary>
public class BgHill : BaseBackground
{
	public GameObject CLOUD_LEFT;
	public GameObject CLOUD_RIGHT;

	// 雲のアクションの時間
	private const float CLOUD_ACTION_TIME = 8.0f;

	// 雲のアクション時間
	private float mCloudActionTime;

	//----------------------------------------
	// 初期化
	//----------------------------------------
	protected override void SubBgInit()
	{
	}

	//----------------------------------------
	// 更新
	//----------------------------------------
	protected override void SubBgUpdate(float deltaTime)
	{
		// The timer starts at 0, so the first update with positive time resets it to the full
		// period.
		mCloudActionTime -= deltaTime;
		if (mCloudActionTime < 0)
		{
			mCloudActionTime = CLOUD_ACTION_TIME;
		}
		// The scale moves between 0.95 and 1.05. With mCloudActionTime at 2.0 the angle is π/2, so
		// both clouds sit at 1.05.
		float rate = 1 + 0.05f * Mathf.Sin((2 * Mathf.PI) * mCloudActionTime / CLOUD_ACTION_TIME);
		MyGameobjectUtil.SetLocalScaleXY(CLOUD_LEFT, rate, rate);
		MyGameobjectUtil.SetLocalScaleXY(CLOUD_RIGHT, rate, rate);
	}
}
