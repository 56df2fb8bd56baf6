/*
 * Extension methods that overwrite one, two or all three components of a GameObject's local
 * position, local Euler rotation or local scale. Each method reads the current Vector3 from the
 * transform, changes the named components on that copy and writes the whole vector back. This is
 * needed because Vector3 is a struct and the property returns a copy, so assigning
 * transform.localPosition.x directly does not compile. Components that are not named keep their
 * current values.
 */
using UnityEngine;

public static class MyGameobjectUtil
{
	//LocalPosition
	public static void SetLocalPosition(this GameObject target, float posX, float posY, float posZ)
	{
		// These can be called as target.SetLocalPositionXY(...) or in static form, as
		// MyGameobjectUtil.SetLocalPositionXY(target, ...), which is how UnitSelectPanel calls
		// them; both forms behave the same.
		Vector3 pos = target.transform.localPosition;
		pos.x = posX;
		pos.y = posY;
		pos.z = posZ;
		target.transform.localPosition = pos;
	}
	
	public static void SetLocalPositionXY(this GameObject target, float posX, float posY)
	{
		Vector3 pos = target.transform.localPosition;
		pos.x = posX;
		pos.y = posY;
		target.transform.localPosition = pos;
	}
	
	public static void SetLocalPositionX(this GameObject target, float posX)
	{
		Vector3 pos = target.transform.localPosition;
		pos.x = posX;
		target.transform.localPosition = pos;
	}
	
	public static void SetLocalPositionY(this GameObject target, float posY)
	{
		Vector3 pos = target.transform.localPosition;
		pos.y = posY;
		target.transform.localPosition = pos;
	}
	
	public static void SetLocalPositionZ(this GameObject target, float posZ)
	{
		Vector3 pos = target.transform.localPosition;
		pos.z = posZ;
		target.transform.localPosition = pos;
	}
	
	//LocalEulerAngles
	public static void SetLocalEuler(this GameObject target, float degX, float degY, float degZ)
	{
		// Unity reports localEulerAngles normalized to the 0–360 range, so an untouched axis may
		// read back differently from what was set earlier (−90 reads as 270) while the rotation
		// itself stays the same.
		Vector3 euler = target.transform.localEulerAngles;
		euler.x = degX;
		euler.y = degY;
		euler.z = degZ;
		target.transform.localEulerAngles = euler;
	}
	
	public static void SetLocalEulerX(this GameObject target, float degX)
	{
		Vector3 euler = target.transform.localEulerAngles;
		euler.x = degX;
		target.transform.localEulerAngles = euler;
	}
	
	public static void SetLocalEulerY(this GameObject target, float degY)
	{
		Vector3 euler = target.transform.localEulerAngles;
		euler.y = degY;
		target.transform.localEulerAngles = euler;
	}
	
	public static void SetLocalEulerZ(this GameObject target, float degZ)
	{
		Vector3 euler = target.transform.localEulerAngles;
		euler.z = degZ;
		target.transform.localEulerAngles = euler;
	}
	
	//LocalScale
	public static void SetLocalScale(this GameObject target, float scaleX, float scaleY, float scaleZ)
	{
		Vector3 scale = target.transform.localScale;
		scale.x = scaleX;
		scale.y = scaleY;
		scale.z = scaleZ;
		target.transform.localScale = scale;
	}
	
	public static void SetLocalScaleXY(this GameObject target, float scaleX, float scaleY)
	{
		Vector3 scale = target.transform.localScale;
		scale.x = scaleX;
		scale.y = scaleY;
		target.transform.localScale = scale;
	}
	
	public static void SetLocalScaleX(this GameObject target, float scaleX)
	{
		Vector3 scale = target.transform.localScale;
		scale.x = scaleX;
		target.transform.localScale = scale;
	}
	
	public static void SetLocalScaleY(this GameObject target, float scaleY)
	{
		Vector3 scale = target.transform.localScale;
		scale.y = scaleY;
		target.transform.localScale = scale;
	}
}
