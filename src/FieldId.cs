using UnityEngine;

/// <summary>
/// フィールドのID
/// </summary>
public class FieldId
{
	public enum ID
	{
		ZERO,				// 赤ちゃんユニットのため
		PLAIN,				// 平野：空の武器
		HILL,				// 丘 ：スライムの武器
		RIVERSIDE,			// 川辺：アーチャーの武器
		BEACH,				// ビーチ：パイレーツの武器
		CAVE,				// 洞窟：ドワーフの武器
		TUNNEL,				// トンネル：ガンマンの武器
		WATERWAY,			// 水路：マーメイドの武器
		HAUNTED,			// お化け屋敷：ヴァンパイアの武器
		FACTORY,			// 工場：ロボットの武器
		NUM,
	}

	/// <summary>
	/// ランダムでフィールドを返す処理
	/// </summary>
	public static FieldId.ID GetRandomField()
	{
		// A minimum of 1 keeps ZERO out; NUM is the upper bound passed in.
		int n = RandomManager.Instance.GetIntRand(1, (int)FieldId.ID.NUM);
		return (FieldId.ID)n;
	}
}
