using UnityEngine;

public class UnitId
{
	public enum ID
	{
		ZERO = 0,

		DOLL,
		RANDOM,

		KNIGHT,	
		DRAGOON,	
		MONK,	
		HUNTER,	
		LUCIFER,
		SLIMEKING,	
		WARRIOR,	
		SKULLKNIGHT,	
		MACHINIST,
		PIRATES,	
		ANGEL,	
		CATWOMAN,
		PRINCESS,	
		SWORDSMAN,	
		BIRDMAN,	
		BATTLECRAB,	
		CACTUSBALL,
		DEATH,
		GUNMAN,

		NUM,
	}

	public static ID GetRandomUnit()
	{
		// Passes KNIGHT (3) and NUM (22) as bounds, so ZERO, DOLL and RANDOM lie below the range.
		return (ID)RandomManager.Instance.GetIntRand((int)ID.KNIGHT, (int)ID.NUM);
	}
}
