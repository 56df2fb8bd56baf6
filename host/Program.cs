using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Loads PreTitleScene, runs frames of 1/60 s, and reads
/// commands, one a line, from standard input (see README).
/// </summary>
public static class Program
{
	public const float FRAME_TIME = 1f / 60f;

	public static void Main()
	{
		Application.persistentDataPath = Environment.GetEnvironmentVariable("SAVE_DIR") ?? Path.Combine(AppContext.BaseDirectory, "save");
		Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	/// <summary>Registers the scene builder and loads the first scene.</summary>
	public static void Start()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		SceneManager.Builder = SceneBuilder.Build;
		SceneManager.LoadScene("PreTitleScene");
		Frame();
	}

	/// <summary>Runs one frame and tells of a scene change.</summary>
	public static void Frame()
	{
		string scene = SceneManager.ActiveScene;
		Engine.Frame(FRAME_TIME);
		if (scene != SceneManager.ActiveScene) {
			Console.WriteLine("[scene] " + SceneManager.ActiveScene);
		}
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / FRAME_TIME) && !Engine.QuitRequested; i++) {
			Frame();
		}
	}

	public static void Run(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		Console.WriteLine("> " + line.Trim());
		try {
			switch (words[0]) {
			case "wait":
				Wait(Float(words[1]));
				break;
			case "tap":
				Tap(words[1], words.Skip(2).ToArray());
				break;
			case "touch":
				Touch(words[1], new Vector2(Float(words[2]), Float(words[3])));
				break;
			case "key":
				Input.Keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Frame();
				Input.Keys.Clear();
				Frame();
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
			}
		} catch (TargetInvocationException e) {
			Engine.Errors.Add(e.InnerException);
			Console.WriteLine("[exception] " + e.InnerException);
		} catch (Exception e) {
			Engine.Errors.Add(e);
			Console.WriteLine("error: " + e.Message);
		}
	}

	/// <summary>tap Type[#N].Method args: what a button calls, on the N-th active component of that type.</summary>
	public static void Tap(string target, string[] args)
	{
		string[] parts = target.Split('.');
		string[] typeAndIndex = parts[0].Split('#');
		int index = typeAndIndex.Length > 1 ? int.Parse(typeAndIndex[1]) : 0;
		Component component = Find(typeof(BaseSceneManager).Assembly.GetType(typeAndIndex[0]) ?? throw new ArgumentException("no type " + typeAndIndex[0]), index);
		if (component == null) throw new ArgumentException("no active " + parts[0]);
		MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length)
			?? throw new ArgumentException("no method " + parts[1] + " with " + args.Length + " arguments on " + parts[0]);
		if (method.GetParameters().Any(p => p.ParameterType == typeof(UnityEngine.Advertisements.ShowResult))) {
			throw new ArgumentException(parts[1] + " takes an ad's result, which only the ad service gives");
		}
		object[] values = method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
		method.Invoke(component, values);
	}

	/// <summary>touch down|move|up X Y, through the battle scene's input panel.</summary>
	public static void Touch(string phase, Vector2 position)
	{
		BattleInputPanel panel = (BattleInputPanel)Find(typeof(BattleInputPanel), 0);
		PointerEventData data = new PointerEventData { position = position };
		if (phase == "down") panel.OnTouchBegan(data);
		else if (phase == "move") panel.OnTouchMove(data);
		else if (phase == "up") panel.OnTouchEnd(data);
		else throw new ArgumentException("touch down|move|up");
	}

	/// <summary>The N-th active component of a type, in hierarchy order, or null.</summary>
	public static Component Find(Type type, int index)
	{
		return Engine.AllObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent(type))
			.Where(c => c != null).ElementAtOrDefault(index);
	}

	/// <summary>The scene's name, its active buttons (BTN_ objects) on one line, and every visible text, labelled by its object's name.</summary>
	public static void Show()
	{
		Console.WriteLine("scene: " + SceneManager.ActiveScene);
		Console.WriteLine("  buttons: " + string.Join(" ", Engine.AllObjects().Where(go => go.activeInHierarchy && go.name.StartsWith("BTN_")).Select(go => go.name)));
		foreach (GameObject go in Engine.AllObjects().Where(go => go.activeInHierarchy)) {
			Text text = go.GetComponent<Text>();
			if (text != null && text.text != "" && text.color.a > 0) {
				Console.WriteLine("  " + go.name + ": " + text.text.Replace("\n", " / "));
			}
		}
	}

	static float Float(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static object Parse(string s, Type type)
	{
		if (type.IsEnum) return Enum.Parse(type, s);
		return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
	}
}
