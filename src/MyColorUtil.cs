/*
 * Converts between a Unity Color and a packed int whose decimal digits read 1RRRGGGBBB, with three
 * digits per channel from 0 to 255. The leading 1 keeps the width at ten digits, and the largest
 * value, 1255255255, still fits in an int.
 */
using UnityEngine;

public static class MyColorUtil
{
	//フォーマット値(1RRRGGGBBB)をColorに変換して返す
	public static Color CreateColor(int myFormat)
	{
		// For 1200100050, /1000000%1000 gives 200, /1000%1000 gives 100 and %1000 gives 50. The
		// leading 1 is dropped by the first %1000.
		return(CreateColor(myFormat/1000000%1000, myFormat/1000%1000, myFormat%1000));
	}

	//RGB値(0～255)からColorを作成して返す
	public static Color CreateColor(int r255, int g255, int b255)
	{
		return new Color(r255/255.0f, g255/255.0f, b255/255.0f);
	}

	//Colorをフォーマット値(1RRRGGGBBB)に変換して返す
	public static int CreateColorValue(Color col)
	{
		// Adding 0.5 before the int cast rounds to the nearest value, so a channel of 0.5 (127.5)
		// becomes 128 rather than 127.
		int r255 = (int)(col.r*255 + 0.5f);
		int g255 = (int)(col.g*255 + 0.5f);
		int b255 = (int)(col.b*255 + 0.5f);
		return(1000000000 + r255*1000000 + g255*1000 + b255);
	}
}
