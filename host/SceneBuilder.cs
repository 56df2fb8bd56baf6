using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a scene the way its scene file would have: an inactive root with the scene's manager,
/// every public reference filled (a child object named after the field, carrying the field's
/// component type), then the root is activated so that Awake sees every field set.
/// </summary>
public class SceneBuilder
{
	// One of each in a scene: every field of these types points at the same object.
	static readonly Type[] SHARED = { typeof(SceneChangeCurtain), typeof(ScoreBoard), typeof(WorldManager), typeof(SelectInfoPanel) };

	// Components that a scene object carries beside the one its field names.
	static readonly Dictionary<Type, Type> COMPANION = new Dictionary<Type, Type> {
		{ typeof(BitmapFont), typeof(Text) },
		{ typeof(MainCamera), typeof(Camera) },
		{ typeof(Effect), typeof(SpriteRenderer) },
		{ typeof(OptionVolumeButton), typeof(Image) },
		{ typeof(UnitChoiceButton), typeof(Image) },
	};

	// Prefabs whose component the field name does not tell.
	static readonly Dictionary<string, Type> PREFAB = new Dictionary<string, Type> {
		{ "PREFAB_SHADOW", typeof(Shadow) },
		{ "PREFAB_CHIP", typeof(Image) },
		{ "PREFAB_RANK_LINE", typeof(RankingLineBoard) },
	};

	// How many elements a list holds where one is not right.
	static readonly Dictionary<string, int> LIST_COUNT = new Dictionary<string, int> {
		{ "LIST_RANK_LINE", 0 }, { "LIST_UNIT", 0 }, { "LIST_WORLD_HUD", 0 }, { "BTN_LIST_RANGE", 10 },
		{ "BulletDarkBallL.LIST_PIC", 6 },
	};

	// Parts that sit inside a group of the same component, so they hide with it.
	static readonly Dictionary<string, string> INSIDE = new Dictionary<string, string> {
		{ "BTN_CPU", "BTN_CPU_GROUP" }, { "BF_CPU", "BTN_CPU_GROUP" },
	};

	// Boards that wait hidden until the code opens them.
	static readonly string[] INACTIVE = { "CONTINUE_BOARD", "RESULT_BOARD", "BOARD" };

	const int POSE_NUM = 24;
	const int ATTACK_POSE_START = 10;

	readonly Dictionary<Type, Component> mShared = new Dictionary<Type, Component>();
	readonly Dictionary<string, GameObject> mPrefabs = new Dictionary<string, GameObject>();
	readonly List<Component> mPath = new List<Component>();
	// Where the references of the component being filled go: its own object, or its BOARD once made.
	GameObject mParent;

	public static void Build(string sceneName)
	{
		new SceneBuilder().BuildScene(sceneName);
	}

	void BuildScene(string sceneName)
	{
		GameObject root = new GameObject(sceneName);
		root.SetActive(false);
		Type managerType = typeof(BaseSceneManager).Assembly.GetType(sceneName + "Manager");
		Component manager = root.AddComponent(managerType);
		mShared[managerType] = manager;
		Fill(manager);

		if (manager is BattleSceneManager battle) {
			battle.WORLD_MANAGER.LIST_WORLD_HUD = new List<WorldHud> { battle.WORLD_HUD1, battle.WORLD_HUD2 };
			MakeChild(root, "BATTLE_INPUT_PANEL", typeof(BattleInputPanel));
		} else if (manager is TitleSceneManager title) {
			title.DEBUG_PANEL.AddComponent<TitleDebugPanel>();
			Fill(title.DEBUG_PANEL.GetComponent<TitleDebugPanel>());
		}
		root.SetActive(true);
	}

	/// <summary>Fills every public reference of a project component that is still empty.</summary>
	void Fill(Component owner)
	{
		mPath.Add(owner);
		GameObject parent = mParent;
		mParent = owner.gameObject;
		for (Type type = owner.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
				object value = field.GetValue(owner);
				if (value is UnityEngine.Object || (value is IList filled && filled.Count > 0)) {
					continue;
				}
				// A fighter gets these from WorldManager; the coin only in arcade.
				if (owner is BaseUnit && (field.Name == "PREFAB_COIN" || field.Name == "PREFAB_SHADOW")) {
					continue;
				}
				GameObject at = mParent;
				if (INSIDE.TryGetValue(field.Name, out string group)) mParent = (GameObject)type.GetField(group).GetValue(owner);
				value = Make(owner, field.Name, field.FieldType);
				mParent = at;
				if (value != null) {
					field.SetValue(owner, value);
				}
				if (field.Name == "BOARD") {
					// A board's texts and buttons sit on it, so they hide with it.
					mParent = (GameObject)value;
				}
			}
		}
		mPath.RemoveAt(mPath.Count - 1);
		mParent = parent;
		SetSide(owner);
	}

	/// <summary>The first or second of a pair, as its field name tells (POWER_RING1, UNIT_SELECT_PANEL_2).</summary>
	void SetSide(Component owner)
	{
		bool second = owner.name.EndsWith("2");
		if (owner is PowerRing ring) {
			ring.IS_1P = !second;
			// 2P's camera is turned half a circle, so its pull is mirrored.
			ring.REFLECT = second;
		}
		if (owner is PauseBoard pause) pause.IS_1P = !second;
		if (owner is MainCamera camera) camera.POS_TOP = !second;
		if (owner is UnitSelectPanel panel) panel.PLAYER2_SIDE = second;
	}

	object Make(Component owner, string name, Type type)
	{
		if (type == typeof(Sprite)) {
			return new Sprite { name = name };
		}
		if (type == typeof(GameObject)) {
			if (name == "UNIT_POOL") return MakeUnitPool();
			if (name.StartsWith("PREFAB_")) return MakePrefab(name);
			return Child(mParent, name);
		}
		if (typeof(Component).IsAssignableFrom(type)) {
			Component found = mPath.LastOrDefault(c => type.IsInstanceOfType(c));
			if (found == null && mShared.TryGetValue(type, out Component shared)) found = shared;
			if (found != null) return found;
			Component made = MakeChild(mParent, name, type);
			if (SHARED.Contains(type) || type.Name.EndsWith("SceneManager")) mShared[type] = made;
			return made;
		}
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
			return MakeList(owner, name, type);
		}
		return null;
	}

	IList MakeList(Component owner, string name, Type listType)
	{
		IList list = (IList)Activator.CreateInstance(listType);
		Type item = listType.GetGenericArguments()[0];
		if (name == "LIST_BACKGROUND") {
			for (FieldId.ID id = 0; id < FieldId.ID.NUM; id++) {
				Type bg = item.Assembly.GetType("Bg" + Pascal(id.ToString())) ?? typeof(BaseBackground);
				list.Add(MakeChild(mParent, id.ToString(), bg));
			}
			return list;
		}
		int count;
		if (!LIST_COUNT.TryGetValue(owner.GetType().Name + "." + name, out count) && !LIST_COUNT.TryGetValue(name, out count)) {
			// Sprite and object lists are frames and parts; component lists hold the one the code clones.
			count = (item == typeof(Sprite) || item == typeof(GameObject)) ? 3 : 1;
		}
		// The elements, and the clones the code makes beside them, stand together in a group of their own.
		GameObject parent = mParent;
		if (item != typeof(Sprite) && count > 0) mParent = Child(parent, name + "_GROUP");
		for (int i = 0; i < count; i++) {
			list.Add(Make(owner, count == 1 ? name : name + "_" + i, item));
		}
		mParent = parent;
		return list;
	}

	/// <summary>A child object carrying the component, its companions, and its own references filled.</summary>
	Component MakeChild(GameObject parent, string name, Type type)
	{
		GameObject go = Child(parent, name);
		Component made = go.AddComponent(type);
		if (COMPANION.TryGetValue(type, out Type companion)) go.AddComponent(companion);
		if (made is Selectable selectable) selectable.image = go.AddComponent<Image>();
		if (made is Selectable) go.AddComponent<Text>();
		if (type.Namespace == null) Fill(made);
		return made;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(!INACTIVE.Contains(name));
		return go;
	}

	/// <summary>An inactive object outside the scene, shared by every field of that name.</summary>
	GameObject MakePrefab(string name)
	{
		if (mPrefabs.TryGetValue(name, out GameObject prefab)) return prefab;
		Type type;
		if (!PREFAB.TryGetValue(name, out type)) {
			type = typeof(BaseBullet).Assembly.GetType("Bullet" + Pascal(name.Substring("PREFAB_".Length)), false, true);
		}
		prefab = new GameObject(name);
		prefab.SetActive(false);
		mPrefabs[name] = prefab;
		Component made = prefab.AddComponent(type);
		if (made is MonoBehaviour) Fill(made);
		if (made is BaseBullet bullet) {
			// The hit box sits three levels below the bullet.
			GameObject box = Child(Child(bullet.BODY_GROUP, "HIT"), "BOX");
			box.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
			box.AddComponent<BulletAttackCollider>();
		}
		return prefab;
	}

	/// <summary>One inactive fighter per unit whose class exists, named by its file name.</summary>
	GameObject MakeUnitPool()
	{
		GameObject pool = new GameObject("UNIT_POOL");
		pool.SetActive(false);
		foreach (UnitId.ID id in Enum.GetValues(typeof(UnitId.ID))) {
			UnitParamData param = UnitParamMaster.GetParam(id);
			Type type = typeof(BaseUnit).Assembly.GetType("Unit" + param.mNameFile);
			if (type == null || pool.transform.Find(param.mNameFile) != null) continue;

			BaseUnit unit = (BaseUnit)Child(pool, param.mNameFile).AddComponent(type);
			unit.BODY_GROUP = Child(unit.gameObject, "BODY_GROUP");
			// The body box sits two levels below the fighter.
			BoxCollider2D body = Child(unit.BODY_GROUP, "BODY").AddComponent<BoxCollider2D>();
			body.size = new Vector2(0.15f, 0.2f);
			body.offset = new Vector2(0f, 0.1f);
			unit.LIST_POSE = new List<GameObject>();
			for (int i = 0; i < POSE_NUM; i++) {
				GameObject pose = Child(unit.BODY_GROUP, "POSE_" + i);
				pose.AddComponent<SpriteRenderer>();
				if (i >= ATTACK_POSE_START) {
					// An attack box sits three levels below the fighter, in front of it.
					GameObject box = Child(pose, "ATTACK");
					BoxCollider2D attack = box.AddComponent<BoxCollider2D>();
					attack.size = new Vector2(0.2f, 0.2f);
					attack.offset = new Vector2(0.05f, 0.1f);
					box.AddComponent<UnitBodyAttackCollider>();
				}
				unit.LIST_POSE.Add(pose);
			}
			Fill(unit);
		}
		return pool;
	}

	static string Pascal(string upperSnake)
	{
		return string.Concat(upperSnake.Split('_').Select(w => w.Substring(0, 1) + w.Substring(1).ToLowerInvariant()));
	}
}
