using UnityEngine;

/// <summary>
/// エフェクトのID
/// </summary>
public class EffectId
{
	public enum ID
	{
		/// <summary>
		/// NUM counts the entries, so add new effects before it.
		/// </summary>
		ZERO,		// 赤ちゃんユニットのため
		SLASH,		// 斬撃↓↘→
		STING,		// 刺突←↙↓
		PUNCH,		// 打撃↑↖←
		NUM,
	}
}
