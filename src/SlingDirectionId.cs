/*
 * Sling direction ids: ZERO is 0, then TOP through BOTTOM take 1 to 5.
 */
using UnityEngine;

public class SlingDirectionId
{
	public enum ID
	{
		ZERO = 0,

        TOP,
		TOP_RIGHT,
		RIGHT,
		BOTTOM_RIGHT,
		BOTTOM,
	}
}
