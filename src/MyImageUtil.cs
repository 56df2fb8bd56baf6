/*
 * Extension helpers for a UI Image that set its local X and Y scale and its alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public static class MyImageUtil
{
	//LocalScale
	public static void SetLocalScale(this Image target, float scaleX, float scaleY)
	{
		// Going through a Vector2 drops z, and writing it back through the implicit conversion
		// sets the local scale z to 0.
		Vector2 scale = target.transform.localScale;
		scale.x = scaleX;
		scale.y = scaleY;
		target.transform.localScale = scale;
	}
	
	public static void SetLocalScaleX(this Image target, float scaleX)
	{
		Vector2 scale = target.transform.localScale;
		scale.x = scaleX;
		target.transform.localScale = scale;
	}
	
	public static void SetLocalScaleY(this Image target, float scaleY)
	{
		Vector2 scale = target.transform.localScale;
		scale.y = scaleY;
		target.transform.localScale = scale;
	}

	//透過度
	public static void SetOpacity(this Image target, float opacity)
	{
		// Only alpha changes; the RGB values are kept because the whole color struct is copied
		// first.
		Color color = target.color;
		color.a = opacity;
		target.color = color;
	}
}
