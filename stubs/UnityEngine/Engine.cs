// Stand-in for the Unity engine's player loop: life cycle calls found by name, the frame
// driver the host calls, coroutines, 2D trigger overlaps, destroys, and the prefab cloner
// behind Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> Roots = new List<GameObject>();
		internal static readonly HashSet<GameObject> Kept = new HashSet<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> Coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static readonly List<Object> sToDestroy = new List<Object>();
		static readonly HashSet<(BoxCollider2D, BoxCollider2D)> sTouching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Exceptions thrown by the scripts' life cycle and event methods.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Set by Application.Quit; the host's loop ends.</summary>
		public static bool QuitRequested;

		/// <summary>Every live object, roots first, each followed by its children.</summary>
		public static IEnumerable<GameObject> AllObjects()
		{
			return Roots.ToList().SelectMany(r => Walk(r.transform)).Select(t => t.gameObject);
		}

		static IEnumerable<Transform> Walk(Transform t)
		{
			yield return t;
			foreach (Transform child in t.mChildren.ToList())
				foreach (Transform d in Walk(child)) yield return d;
		}

		/// <summary>Calls a life cycle or event method by name, private and inherited ones included.</summary>
		internal static void Send(Component target, string method, params object[] args)
		{
			Type type = target.GetType();
			if (!sMethods.TryGetValue((type, method), out MethodInfo info))
			{
				for (Type t = type; t != null && info == null; t = t.BaseType)
					info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
				sMethods[(type, method)] = info;
			}
			if (info == null) return;
			try
			{
				info.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// As in the engine, the exception is logged and the frame goes on.
				Errors.Add(e.InnerException);
				Console.WriteLine("[exception] " + e.InnerException);
			}
		}

		/// <summary>Awake and OnEnable for behaviours that became active under go; OnDisable for those that stopped.</summary>
		internal static void Refresh(GameObject go)
		{
			foreach (Transform t in Walk(go.transform))
			{
				bool active = t.gameObject.activeInHierarchy;
				foreach (MonoBehaviour mb in t.gameObject.mComponents.OfType<MonoBehaviour>().ToList())
				{
					if (active && !mb.mActive)
					{
						mb.mActive = true;
						if (!mb.mAwoken)
						{
							mb.mAwoken = true;
							Send(mb, "Awake");
						}
						if (mb.mActive) Send(mb, "OnEnable");
					}
					else if (!active && mb.mActive)
					{
						mb.mActive = false;
						Send(mb, "OnDisable");
					}
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			sToDestroy.Add(obj);
		}

		/// <summary>One frame: starts, updates, coroutines, triggers, destroys, then a pending scene load.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour mb in Behaviours.ToList())
			{
				if (Running(mb) && !mb.mStarted)
				{
					mb.mStarted = true;
					Send(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Behaviours.ToList())
			{
				if (Running(mb) && mb.mStarted) Send(mb, "Update");
			}
			foreach (var co in Coroutines.ToList())
			{
				if (!co.Key || !co.Key.gameObject.activeInHierarchy || !co.Value.MoveNext()) Coroutines.Remove(co);
			}
			Triggers();
			FlushDestroys();
			SceneManagement.SceneManager.LoadPending();
		}

		static bool Running(MonoBehaviour mb)
		{
			return !mb.mDestroyed && mb.enabled && mb.mActive;
		}

		static void Triggers()
		{
			List<BoxCollider2D> boxes = AllObjects().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.mComponents.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
			foreach (var pair in now)
			{
				if (sTouching.Contains(pair)) continue;
				Enter(pair.Item1, pair.Item2);
				Enter(pair.Item2, pair.Item1);
			}
			sTouching.Clear();
			sTouching.UnionWith(now);
		}

		/// <summary>OnTriggerEnter2D on every behaviour of the box's object.</summary>
		static void Enter(BoxCollider2D box, BoxCollider2D other)
		{
			foreach (MonoBehaviour mb in box.gameObject.mComponents.OfType<MonoBehaviour>().ToList())
				if (mb) Send(mb, "OnTriggerEnter2D", other);
		}

		static void FlushDestroys()
		{
			foreach (Object obj in sToDestroy.ToList())
			{
				if (obj is GameObject go)
				{
					if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
					Roots.Remove(go);
					Kept.Remove(go);
					foreach (Transform t in Walk(go.transform).ToList())
					{
						t.gameObject.mDestroyed = true;
						foreach (Component c in t.gameObject.mComponents) c.mDestroyed = true;
					}
				}
				else
				{
					obj.mDestroyed = true;
				}
			}
			sToDestroy.Clear();
			Behaviours.RemoveAll(mb => mb.mDestroyed);
		}

		/// <summary>Destroys every root not kept by DontDestroyOnLoad (a scene change).</summary>
		internal static void Unload()
		{
			foreach (GameObject root in Roots.ToList())
				if (!Kept.Contains(root)) Destroy(root);
			FlushDestroys();
			Coroutines.RemoveAll(co => !co.Key);
		}

		/// <summary>Leaves nothing behind: every object is gone, and time starts again.</summary>
		public static void Reset()
		{
			Kept.Clear();
			Unload();
			Coroutines.Clear();
			sTouching.Clear();
			QuitRequested = false;
			Input.Keys.Clear();
			Errors.Clear();
		}
	}

	/// <summary>
	/// The deep copy behind Instantiate: every object and component of the hierarchy, public
	/// fields copied (a fresh list for a list), and each reference into the original hierarchy
	/// pointed at the matching clone. Engine components are copied whole.
	/// </summary>
	static class Cloner
	{
		public static GameObject Clone(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = Copy(source.transform, null, map);
			foreach (var pair in map)
				if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, map);
			return clone;
		}

		static GameObject Copy(Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.mActiveSelf = source.gameObject.activeSelf;
			map[source.gameObject] = go;
			go.mComponents.Clear();
			foreach (Component c in source.gameObject.mComponents)
			{
				Component copy;
				if (c is MonoBehaviour)
				{
					copy = (Component)Activator.CreateInstance(c.GetType());
				}
				else
				{
					copy = c.ShallowCopy();
				}
				go.Attach(copy);
				map[c] = copy;
			}
			Transform t = go.transform;
			if (parent != null)
			{
				Engine.Roots.Remove(go);
				t.mParent = parent;
				parent.mChildren.Add(t);
			}
			foreach (Transform child in source.mChildren) Copy(child, t, map);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsPublic) f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
