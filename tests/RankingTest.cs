/*
 * Opens the ranking scene directly with the share data that the result board's OK would leave. It
 * checks the ranking lines, the unranked line, and that both boards share the same text and their
 * own screenshots.
 */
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
		Assert.Equal("1. GUEST  3000pt", board.LIST_RANK_LINE[0].BF_LINE.GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(0.2f, board.LIST_RANK_LINE[0].IMG_BACK.color.a, 3);
		Assert.NotEqual(0.2f, board.LIST_RANK_LINE[1].IMG_BACK.color.a, 3);
		Assert.False(board.UNRANKED_LINE.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void AScoreThatDidNotRankGetsItsOwnLine()
	{
		// An insert index of -1 means that the score did not rank.
		RankingBoard board = OpenRanking(-1, UnitId.ID.GUNMAN, 5);
		Assert.True(board.UNRANKED_LINE.gameObject.activeSelf);
		// Scores are right-aligned in six characters: "  3000" and "     5".
		Assert.Equal("-. GUEST     5pt", board.UNRANKED_LINE.BF_LINE.GetComponent<UnityEngine.UI.Text>().text);
		NoErrors();
	}

	[Fact]
	public void BothBoardsShareTheSameTextWithTheScreenshotTheyTook()
	{
		SaveArcadeBestOf1200();
		OpenRanking(-1, UnitId.ID.ZERO, 0);
		string output = Output("tap RankingBoard.BtnTweet", "wait 0.5");

		Run("tap RankingSceneManager.BtnBack", "wait 1", "tap SelectSceneManager.BtnBack", "wait 1", "tap TitleSceneManager.BtnEndless", "wait 1.5", "tap SelectSceneManager.GoBattle");
		WaitForBout();
		// A loss in round 2 of endless ends with the result board, which has the tweet button.
		Global.Instance.GetPlaySD().mRoundNum = 2;
		KnockOut(0);
		Program.Wait(4);
		output += Output("tap ResultBoard.BtnTweet", "wait 0.5");

		string[] lines = output.Split('\n');
		string[] shots = lines.Where(line => line.StartsWith("[screenshot] ")).Select(line => line.Substring("[screenshot] ".Length)).ToArray();
		// Each share line is split on " | ". Field 0, the text, must match between the boards, and
		// field 2 must be the screenshot path, in the same order as the screenshot lines.
		string[][] shares = lines.Where(line => line.StartsWith("[share] ")).Select(line => line.Split(" | ")).ToArray();
		Assert.Equal(2, shares.Length);
		Assert.Equal(shares[0][0], shares[1][0]);
		Assert.Equal(shots, shares.Select(share => share[2]));
		Assert.True(File.Exists(shots[0]));
		NoErrors();
	}
}
