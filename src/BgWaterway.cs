/*
 * Drives the waterway background with a half-second sawtooth: the water object slides from right
 * to left and each fall object drops, then both snap back when the timer resets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背景 
/// 水路
/// </summary>
public class BgWaterway : BaseBackground
{
	public GameObject OBJ_WATER;
	public List<GameObject> LIST_OBJ_FALL;

	// 波の周期
	private const float WATER_INTERVAL = 0.5f;

	// 波の時間
	private float mWaterTime;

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
		mWaterTime -= deltaTime;
		if ( mWaterTime < 0 )
		{
			mWaterTime = WATER_INTERVAL;
		}
		// val rises in a straight line from 0 to 1 as mWaterTime counts down. At val 0.5 the water
		// sits at X 0 and each fall at Y -0.25.
		float val = 1 - mWaterTime / WATER_INTERVAL;
		MyGameobjectUtil.SetLocalPositionX(OBJ_WATER, 0.1f - 0.2f * val);
		foreach (GameObject fall in LIST_OBJ_FALL)
		{
			MyGameobjectUtil.SetLocalPositionY(fall, -0.23f - 0.04f * val);
		}
	}
}
