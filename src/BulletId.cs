using UnityEngine;

/// <summary>
/// 弾のID
/// </summary>
public class BulletId
{
	public enum ID
	{
		/// <summary>
		/// ZERO fills value 0; NUM counts the entries and must stay last.
		/// </summary>
		ZERO,				// 0
		COIN,				// コイン
		ARROW,				// 矢
		LOVE_ARROW,			// 愛の矢
		DARK_BALL_S,		// ダークボールS
		DARK_BALL_M,		// ダークボールM
		DARK_BALL_L,		// ダークボールL
		SLIME_BALL,			// スライムボール
		BONE,				// 骨
		SHELL,				// 貝
		SHOCKWAVE,			// 衝撃波
		SMOKEBALL,			// 煙玉
		GUN,				// 銃
		AQUA_BALL,			// アクアボール
		NUM,
	};
}
