/*
 * Gives scene backgrounds one shared entry point: outside code calls BgInit once and BgUpdate on
 * each update, and these forward to the virtual SubBgInit and SubBgUpdate hooks that each
 * background subclass overrides to animate itself.
 */
using UnityEngine;

/// <summary>
/// 背景ベースクラス
/// </summary>
public class BaseBackground : MonoBehaviour
{
	//----------------------------------------
	// 初期化
	//----------------------------------------
	protected virtual void SubBgInit()
	{
	}

	//----------------------------------------
	// 更新
	//----------------------------------------
	protected virtual void SubBgUpdate(float deltaTime)
	{
	}

	//----------------------------------------
	// 外部からの初期化の受付
	//----------------------------------------
	public void BgInit()
	{
		SubBgInit();
	}

	//----------------------------------------
	// 外部からの更新の受付
	//----------------------------------------
	public void BgUpdate( float deltaTime )
	{
		// The elapsed time is passed on unchanged, and the subclasses count their animation timers
		// down by it.
		SubBgUpdate(deltaTime);
	}
}
