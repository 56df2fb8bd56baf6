using UnityEngine;

/// <summary>
/// ゲームモードのID
/// </summary>
public class GameModeId
{
	public enum ID
	{
		/// <summary>
		/// PlaySaveData stores this as an int, so reordering changes what saves mean.
		/// </summary>
		TUTORIAL,		// チュートリアル
		ARCADE,			// アーケードモード
		ENDLESS,		// エンドレスモード
		VS,				// 対戦モード
	}
}
