/*
 * Animates the riverside background in three independent parts on each update. The river object
 * sways sideways on a one-second sine cycle, the clouds drift right and wrap from 1.0 to -1.0, and
 * the plants slide left and wrap from -1.0 to 1.0. The timer and both lists are read again on each
 * call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背景 
/// 川辺
/// </summary>
public class BgRiverside : BaseBackground
{
	public GameObject OBJ_RIVER;
	public List<GameObject> LIST_OBJ_CLOUD;
	public List<GameObject> LIST_OBJ_PLANT;

	// 川の動く周期
	private const float RIVER_SLIDE_INTERVAL = 1.0f;

	// 観葉植物の移動速度
	private const float PLANT_SPEED = 2.0f;

	// 川の経過時間
	private float mRiverSideTime;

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
		mRiverSideTime -= deltaTime;
		if (mRiverSideTime < 0)
		{
			mRiverSideTime = RIVER_SLIDE_INTERVAL;
		}
		float value = Mathf.Sin(Mathf.PI * 2 * (mRiverSideTime / RIVER_SLIDE_INTERVAL));
		// The river offset stays within ±0.005 of local X zero.
		MyGameobjectUtil.SetLocalPositionX(OBJ_RIVER, 0.005f * value);

		for (int i = 0; i < LIST_OBJ_CLOUD.Count; i++)
		{
			Vector2 pos = LIST_OBJ_CLOUD[i].transform.localPosition;
			// Index 0 moves 0.005 and index 1 moves 0.015 per unit of deltaTime, so later clouds
			// overtake earlier ones.
			pos.x += (0.005f + 0.01f * i) * deltaTime;
			if (pos.x > 1.0f)
			{
				pos.x = -1.0f;
			}
			LIST_OBJ_CLOUD[i].transform.localPosition = pos;
		}

		for (int i = 0; i < LIST_OBJ_PLANT.Count; i++)
		{
			Vector2 pos = LIST_OBJ_PLANT[i].transform.localPosition;
			// Plants move left faster with their list index: 0.01 for index 0 and 0.02 for index
			// 1.
			pos.x -= (0.01f + 0.01f * i) * deltaTime;
			if (pos.x < -1.0f)
			{
				pos.x = 1.0f;
			}
			LIST_OBJ_PLANT[i].transform.localPosition = pos;
		}
	}
}
