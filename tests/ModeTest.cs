/*
 * Plays the arcade, endless and vs modes through round changes, results and continues, and checks
 * play data, round texts, boards and saved rankings. WinBoutAndWaitForNextRound moves a bout
 * forward by knocking 2P out and waiting for the next round's bout to begin. Scores are checked
 * against the saved ranking after Restart, so they must have been written to disk.
 */
using Xunit;

public class ModeTest : GameTest
{
	/// <summary>
	/// Knocks 2P out and runs frames, at most 3600, until the play data reaches nextRound.
	/// WaitForBout then waits until the new bout accepts the menu.
	/// </summary>
	static void WinBoutAndWaitForNextRound(int nextRound)
	{
		KnockOut(1);
		for (int i = 0; i < 3600 && Global.Instance.GetPlaySD().mRoundNum != nextRound; i++) Program.Frame();
		WaitForBout();
	}

	[Fact]
	public void AnArcadeWinAddsTimeAndLifeBonusAndLeadsToTheNextRoundOnTheEnemyList()
	{
		StartBout("BtnArcade");
		WinBoutAndWaitForNextRound(2);

		PlaySaveData play = Global.Instance.GetPlaySD();
		Assert.True(play.GetScoreDetailValue(ScoreDetailId.ID.TIME_BONUS) > 0);
		// 1P takes no damage in this bout, so the life bonus must be exactly 100.
		Assert.Equal(100, play.GetScoreDetailValue(ScoreDetailId.ID.LIFE_BONUS));
		Assert.Equal("ROUND 2", Text("BF_ROUND"));
		Assert.Equal(Unit(0).GetParam().mMaxLife, Unit(0).GetLife());
		EnemyListBoard list = Find<EnemyListBoard>();
		// The list has one slot per round. Slot 1, which is round 2, already shows an icon, while
		// slot 2 is still empty.
		Assert.Equal(EncountMaster.GetTotalRoundNum(), list.LIST_SLOT.Count);
		Assert.StartsWith("unit_icon", list.LIST_SLOT[1].sprite.name);
		Assert.Null(list.LIST_SLOT[2].sprite);
		NoErrors();
	}

	[Fact]
	public void TheBossRoundEndsInTheResultAndOkRecordsTheScoreAndOpensTheRanking()
	{
		StartBout("BtnArcade");
		// With the round set one short of the total, the next win leads to the last round, whose
		// opponent must be 1P's rival.
		Global.Instance.GetPlaySD().mRoundNum = EncountMaster.GetTotalRoundNum() - 1;
		WinBoutAndWaitForNextRound(EncountMaster.GetTotalRoundNum());
		Assert.Equal("FINAL ROUND", Text("BF_ROUND"));
		Assert.Equal(Unit(0).GetParam().mRivalId, Unit(1).GetParam().mUnitId);

		KnockOut(1);
		Program.Wait(12);
		Assert.Equal("ALL CLEAR", Text("BF_TITLE"));
		int score = Global.Instance.GetPlaySD().CalcTotalScore();
		// The score text is the total score with two leading spaces and "pt".
		Assert.Equal("  " + score + "pt", Text("BF_SCORE"));

		Run("tap ResultBoard.BtnOk", "wait 1");
		Assert.Equal("RankingScene", Scene);
		// Index 0 is where the first score entered in a fresh save goes.
		Assert.Equal(0, Global.Instance.GetShareData().mRankingInsertIndex);
		Restart();
		Assert.Equal(score, Global.Instance.GetRankingSD().GetArcadeScore(0));
		Assert.Equal(UnitId.ID.KNIGHT, Global.Instance.GetRankingSD().GetArcadeUnitId(0));
		NoErrors();
	}

	[Fact]
	public void EndlessCountsRoundsAndALossAfterRoundOneEndsTheRunWithAResult()
	{
		// ENDLESS appears on the title only with this saved best score.
		SaveArcadeBestOf1200();
		StartBout("BtnEndless");
		WinBoutAndWaitForNextRound(2);
		// One cleared round in endless is worth 1 point.
		Assert.Equal("1pt", Text("BF_SCORE_VALUE"));

		KnockOut(0);
		Program.Wait(4);
		// A loss after round one shows no win/lose result; the run ends with GAME OVER and the 1
		// point earned.
		Assert.Null(Text("BF_RESULT"));
		Assert.Equal("GAME OVER", Text("BF_TITLE"));
		Assert.Equal("  1pt", Text("BF_SCORE"));
		NoErrors();
	}

	[Fact]
	public void VsCountsTheWinnerAndContinueRestartsWithTheSameFighters()
	{
		StartAtTitle();
		Run("tap TitleSceneManager.BtnVs", "wait 1.5", "tap UnitChoiceButton#1.ButtonAction", "tap SelectSceneManager.GoBattle");
		WaitForBout();
		// A second HUD exists only in vs.
		Assert.True(Find<WorldHud>(1) != null);
		UnitId.ID first = Unit(0).GetParam().mUnitId, second = Unit(1).GetParam().mUnitId;
		Assert.Equal(UnitId.ID.SWORDSMAN, first);

		// 2P's pull on its half, the mirror of a 1P pull that hits, launches 2P at 1P.
		Unit(1).SetPosX(Unit(0).GetPosX() + 0.3f);
		float startX = Unit(1).GetPosX();
		int life = Unit(0).GetLife();
		// Touches at y 100 fall on 2P's half.
		Run("touch down 0 100", "touch move -50 100", "wait 0.1", "touch up -50 100");
		Program.Wait(0.05f);
		Assert.True(Unit(1).GetPosX() < startX);
		for (int i = 0; i < 120 && Unit(0).GetLife() == life; i++) Program.Frame();
		Assert.True(Unit(0).GetLife() < life);

		KnockOut(0);
		Program.Wait(4);
		Assert.Equal(1, Global.Instance.GetShareData().mVsWinNum2P);
		Assert.Equal(0, Global.Instance.GetShareData().mVsWinNum1P);
		Assert.Equal("2P WIN", Text("BF_RESULT"));
		// The time text holds the vs win counts as 1P-2P, here 0 and 1.
		Assert.Equal("00-01", Text("BF_TIME"));

		Run("tap ContinueBoard.BtnContinue");
		WaitForBout();
		Assert.Equal(first, Unit(0).GetParam().mUnitId);
		Assert.Equal(second, Unit(1).GetParam().mUnitId);
		Assert.Equal(Unit(0).GetParam().mMaxLife, Unit(0).GetLife());
		NoErrors();
	}
}
