/*
 * Animates a beach background by stretching the sea object's local Y scale on a repeating
 * four-second cycle, driven by the elapsed time given to SubBgUpdate.
 */
using UnityEngine;

/// <summary>
/// 背景 
/// ビーチ
/// </summary>
public class BgBeach : BaseBackground
{
	public GameObject OBJ_SEA;

	// 波の間隔
	private const float SEA_INTERVAL = 4.0f;

	// 波の時間
	private float mSeaTime;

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
		mSeaTime -= deltaTime;
		if (mSeaTime < 0)
		{
			mSeaTime = SEA_INTERVAL;
		}
		// The bracketed term runs from 0 to 1, so the scale swings between 0.8 and 1.0. For
		// example, mSeaTime 1.0 gives sin(π/2) = 1 and a scale of 0.8, while mSeaTime 3.0 gives
		// 1.0.
		float rate = 1 - 0.2f * (0.5f + 0.5f * Mathf.Sin((Mathf.PI * 2) * (mSeaTime / SEA_INTERVAL)));
		MyGameobjectUtil.SetLocalScaleY(OBJ_SEA, rate);
	}
}
