// Stand-in for the Unity UI module (UnityEngine.UI) and the event types (UnityEngine.EventSystems):
// only the members the game's scripts call. Nothing is drawn; the host prints the texts.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Image image;
	}

	public class Button : Selectable { }

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition;
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
	}
}
