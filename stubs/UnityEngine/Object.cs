// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only the members the game's scripts call, plus the
// life cycle (Awake, OnEnable, Start, Update) that the frame driver in Engine.cs runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		string mName = "";

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Unity's one-argument Instantiate keeps the original's position and rotation; this
			// stub puts the clone at the zero position instead.
			return Instantiate(original, Vector3.zero, Quaternion.identity);
		}

		/// <summary>
		/// The rotation argument is ignored here, unlike in Unity.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject clone = Cloner.Clone(source);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position;
			Engine.Refresh(clone);
			return original is GameObject ? clone as T : clone.GetComponent(original.GetType()) as T;
		}

		public static void Destroy(Object obj)
		{
			if (obj) Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			Engine.Kept.Add(go.transform.root.gameObject);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.Roots.Add(this);
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy { get { return mActiveSelf && !mDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			mActiveSelf = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Engine.Refresh(this);
			return c;
		}

		internal void Attach(Component c)
		{
			c.mGameObject = this;
			// A RectTransform takes the place of a new object's plain Transform.
			if (c is Transform && mComponents.Count > 0) mComponents[0] = c;
			else mComponents.Add(c);
			if (c is MonoBehaviour mb) Engine.Behaviours.Add(mb);
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			return mComponents.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		/// <summary>
		/// Unity's GetComponentInChildren skips inactive objects by default; this stub searches
		/// inactive objects as well.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.mChildren)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			return Engine.AllObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public T GetComponent<T>() where T : class { return mGameObject.GetComponent<T>(); }

		internal virtual Component ShallowCopy() { return (Component)MemberwiseClone(); }
		public T GetComponentInChildren<T>() where T : class { return mGameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted, mActive;

		public void StartCoroutine(IEnumerator routine)
		{
			// The routine is only queued here and does not run within this call, while Unity's
			// StartCoroutine runs it up to its first yield at once.
			Engine.Coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		internal override Component ShallowCopy()
		{
			Transform copy = (Transform)base.ShallowCopy();
			copy.mParent = null;
			copy.mChildren = new List<Transform>();
			return copy;
		}

		public Transform parent { get { return mParent; } set { SetParent(value); } }
		public Transform root { get { return mParent == null ? this : mParent.root; } }

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		/// <summary>
		/// worldPositionStays is ignored and localPosition is left as it was; Unity, given true,
		/// changes the local position so that the world position stays the same.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (mParent != null) mParent.mChildren.Remove(this);
			else Engine.Roots.Remove(gameObject);
			mParent = newParent;
			if (newParent != null) newParent.mChildren.Add(this);
			else Engine.Roots.Add(gameObject);
			Engine.Refresh(gameObject);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.mChildren.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		/// <summary>A world point in this transform's space, by position and scale up the parent chain.</summary>
		public Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 p = mParent == null ? world : mParent.InverseTransformPoint(world);
			p -= localPosition;
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}

		/// <summary>
		/// Rotation is not applied here, unlike in Unity's TransformPoint.
		/// </summary>
		public Vector3 TransformPoint(Vector3 local)
		{
			Vector3 p = new Vector3(local.x * localScale.x, local.y * localScale.y, local.z * localScale.z) + localPosition;
			return mParent == null ? p : mParent.TransformPoint(p);
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = mParent == null ? Vector3.one : mParent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
