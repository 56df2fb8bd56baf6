using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

public class RankingTest : GameTest
{
	/// <summary>The ranking scene as the result board's OK leaves it: the mode, where the new score went, or the score that did not rank.</summary>
	static RankingBoard OpenRanking(int insertIndex, UnitId.ID unrankedUnit, int unrankedScore)
	{
		StartAtTitle();
		ShareData share = Global.Instance.GetShareData();
		share.mGameMode = GameModeId.ID.ARCADE;
		share.mRankingInsertIndex = insertIndex;
		share.mUnrankedUnitId = unrankedUnit;
		share.mUnrankedScore = unrankedScore;
		SceneManager.LoadScene("RankingScene");
		Program.Wait(1);
		return Find<RankingBoard>();
	}

	[Fact]
	public void TheNineLinesComeFromTheSavedRankingAndTheNewEntryFlashes()
	{
		foreach (int score in new[] { 3000, 2000, 1000 }) {
			Global.Instance.GetRankingSD().InsertArcadeScore(UnitId.ID.MONK, score);
		}
		Global.Instance.SaveRankingSD();
		RankingBoard board = OpenRanking(1, UnitId.ID.ZERO, 0);

		Assert.Equal("- ARCADE RANKING -", Text("BF_TITLE"));
		Assert.Equal(9, board.LIST_RANK_LINE.Count);
		Assert.Equal(3, board.LIST_RANK_LINE.Count(line => line.gameObject.activeSelf));
		Assert.Equal("1. GUEST  3000pt", board.LIST_RANK_LINE[0].BF_LNE.GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(0.2f, board.LIST_RANK_LINE[0].IMG_BACK.color.a, 3);
		Assert.NotEqual(0.2f, board.LIST_RANK_LINE[1].IMG_BACK.color.a, 3);
		Assert.False(board.UNRANKED_LINE.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void AScoreThatDidNotRankGetsItsOwnLine()
	{
		RankingBoard board = OpenRanking(-1, UnitId.ID.GUNMAN, 5);
		Assert.True(board.UNRANKED_LINE.gameObject.activeSelf);
		Assert.Equal("-. GUEST     5pt", board.UNRANKED_LINE.BF_LNE.GetComponent<UnityEngine.UI.Text>().text);
		NoErrors();
	}

	[Fact]
	public void BothBoardsShareTheHashtagTextAndTheScreenshotPath()
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			OpenRanking(-1, UnitId.ID.ZERO, 0);
			Run("tap RankingBoard.BtnTweet", "wait 0.5");

			Run("tap RankingSceneManager.BtnBack", "wait 1", "tap SelectSceneManager.BtnBack", "wait 1", "tap TitleSceneManager.BtnEndless", "wait 1.5", "tap SelectSceneManager.GoBattle");
			WaitForBout();
			Global.Instance.GetPlaySD().mRoundNum = 2;
			KnockOut(0);
			Program.Wait(4);
			Run("tap ResultBoard.BtnTweet", "wait 0.5");
		} finally {
			Console.SetOut(console);
		}
		string shot = Path.Combine(SAVE_DIR, "slingfighter_ss.png");
		string[] shares = output.ToString().Split('\n').Where(line => line.StartsWith("[share]")).ToArray();
		Assert.Equal(2, shares.Length);
		Assert.All(shares, line => Assert.StartsWith("[share] #SlingFighter ", line));
		Assert.All(shares, line => Assert.EndsWith(" | " + SAVE_DIR + "/slingfighter_ss.png", line.TrimEnd()));
		Assert.True(File.Exists(shot));
		NoErrors();
	}
}
