using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text label used by every screen. The string is drawn through a Text on the same object; the
/// font sheet itself is art.
/// </summary>
public class BitmapFont : MonoBehaviour
{
	private Text mText = null;

	public void UpdateString(string str)
	{
		GetText().text = str;
	}

	public void SetColor(Color color)
	{
		// Keeps the current opacity, so SetColor never undoes an earlier SetOpacity.
		Text text = GetText();
		color.a = text.color.a;
		text.color = color;
	}

	public void SetOpacity(float opacity)
	{
		Text text = GetText();
		Color color = text.color;
		color.a = opacity;
		text.color = color;
	}

	private Text GetText()
	{
		// Fetched lazily, since callers may write before Awake, e.g. on an inactive object.
		if (mText == null) {
			mText = GetComponent<Text>();
		}
		return mText;
	}
}
