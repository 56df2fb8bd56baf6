/*
 * Scrolls each cloud of the plain background to the right in local X and wraps it back to -1.0
 * once it passes 1.0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背景 
/// 平野
/// </summary>
public class BgPlain : BaseBackground
{
	public List<GameObject> LIST_OBJ_CLOUD;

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
		for (int i = 0; i < LIST_OBJ_CLOUD.Count; i++)
		{
			Vector2 pos = LIST_OBJ_CLOUD[i].transform.localPosition;
			// Clouds later in the list drift faster: index 0 moves 0.005 and index 2 moves 0.007
			// per unit of deltaTime.
			pos.x += (0.005f + 0.001f * i) * deltaTime;
			if (pos.x > 1.0f)
			{
				pos.x = -1.0f;
			}
			LIST_OBJ_CLOUD[i].transform.localPosition = pos;
		}
	}
}
