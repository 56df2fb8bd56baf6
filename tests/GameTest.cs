using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does, on an empty save folder of its own run: the
/// engine, the game's singletons and the save files are cleared first. Global fixes its save
/// paths once a process, so the folder is one per test run and emptied for each test.
/// </summary>
public abstract class GameTest
{
	protected static readonly string SAVE_DIR = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	protected GameTest()
	{
		Application.persistentDataPath = SAVE_DIR;
		if (Directory.Exists(SAVE_DIR)) Directory.Delete(SAVE_DIR, true);
		Directory.CreateDirectory(SAVE_DIR);
		Engine.Reset();
		Restart();
	}

	/// <summary>A new process as far as the game can tell: its singletons are made again from the save files.</summary>
	protected static void Restart()
	{
		NoErrors();
		foreach (Type type in new[] { typeof(Global), typeof(AudioManager) }) {
			type.GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
		Engine.Reset();
		UnityEngine.Advertisements.Advertisement.NextResult = UnityEngine.Advertisements.ShowResult.Skipped;
	}

	protected static void Start()
	{
		Program.Start();
		Program.Wait(0.1f);
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
	}

	/// <summary>What the commands print.</summary>
	protected static string Output(params string[] lines)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			Run(lines);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static T Find<T>(int index = 0) where T : Component
	{
		return (T)Program.Find(typeof(T), index);
	}

	protected static string Scene { get { return SceneManager.ActiveScene; } }

	/// <summary>With a minute of play saved, the game starts at the title.</summary>
	protected static void StartAtTitle()
	{
		Global.Instance.GetSystemSD().AddTotalPlayTime(60);
		Global.Instance.SaveSystemSD();
		Restart();
		Start();
		Program.Wait(1);
		Assert.Equal("TitleScene", Scene);
	}

	/// <summary>An arcade best of 1200, which shows ARCADE and ENDLESS on the title in place of GAME START.</summary>
	protected static void SaveArcadeBestOf1200()
	{
		Global.Instance.GetRankingSD().InsertArcadeScore(UnitId.ID.KNIGHT, 1200);
		Global.Instance.SaveRankingSD();
	}

	/// <summary>From the title, through the select screen, to a bout that has begun.</summary>
	protected static void StartBout(string titleButton)
	{
		StartAtTitle();
		Run("tap TitleSceneManager." + titleButton, "wait 1.5", "tap SelectSceneManager.GoBattle");
		WaitForBout();
	}

	protected static void WaitForBout()
	{
		for (int i = 0; i < 600 && !(Scene == "BattleScene" && World.IsAbleOpenMenu()); i++) Program.Frame();
		Assert.True(World.IsAbleOpenMenu());
	}

	protected static WorldManager World { get { return Find<WorldManager>(); } }

	protected static BaseUnit Unit(int index) { return World.LIST_UNIT[index]; }

	/// <summary>Knocks a fighter out as a last hit would.</summary>
	protected static void KnockOut(int index)
	{
		Unit(index).AddDamage(Unit(index).GetLife(), false, EffectId.ID.ZERO, SoundId.ID.SE_ZERO);
	}

	/// <summary>The visible text of the named object, or null.</summary>
	protected static string Text(string objectName)
	{
		return Engine.AllObjects().Where(go => go.name == objectName && go.activeInHierarchy)
			.Select(go => go.GetComponent<UnityEngine.UI.Text>()?.text).FirstOrDefault();
	}

	protected static void NoErrors()
	{
		Assert.Empty(Engine.Errors);
	}
}
