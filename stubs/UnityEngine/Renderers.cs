// Stand-in for the Unity engine's renderers, sound and 2D physics components (Sprite,
// SpriteRenderer, Camera, AudioClip, AudioSource, Collider2D, BoxCollider2D). Nothing is drawn
// and no sound device is used: an AudioSource prints what it plays and stops.
using System;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
		public bool flipX;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float orthographicSize;
		public Rect rect;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play() { Console.WriteLine("[sound] play " + Name() + (loop ? " (loop)" : "") + Volume()); }
		public void PlayOneShot(AudioClip one) { Console.WriteLine("[sound] se " + (one ? one.name : "(none)") + Volume()); }
		public void Stop() { Console.WriteLine("[sound] stop " + Name()); }

		string Name() { return clip ? clip.name : "(none)"; }
		string Volume() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, " at volume {0:0.0}", volume); }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		/// <summary>Boxes placed by position and scale up the parent chain; rotation is not taken.</summary>
		internal bool Overlaps(BoxCollider2D other)
		{
			Vector3 a = transform.TransformPoint(offset), b = other.transform.TransformPoint(other.offset);
			Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
			return Math.Abs(a.x - b.x) * 2 < Math.Abs(size.x * sa.x) + Math.Abs(other.size.x * sb.x)
				&& Math.Abs(a.y - b.y) * 2 < Math.Abs(size.y * sa.y) + Math.Abs(other.size.y * sb.y);
		}
	}
}
