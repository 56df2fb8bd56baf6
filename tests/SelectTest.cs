/*
 * Drives the fighter select screen through scripted taps and waits, then reads label text, panel
 * state and shared data.
 */
using Xunit;

public class SelectTest : GameTest
{
	[Fact]
	public void ChoosingAFighterShowsItsStatsAndBestScore()
	{
		Global.Instance.GetRankingSD().UpdateArcadeBestScore(UnitId.ID.CATWOMAN, 950);
		Global.Instance.SaveRankingSD();
		StartAtTitle();
		// The UnitChoiceButton#N index picks a fighter; #3 is CATWOMAN.
		Run("tap TitleSceneManager.BtnArcade", "wait 1.5", "tap UnitChoiceButton#3.ButtonAction");

		Assert.Equal(UnitId.ID.CATWOMAN, Find<UnitSelectPanel>().GetUnitId());
		Assert.Equal("CATWOMAN", Text("BF_UNIT_NAME"));
		// The labels keep fixed spacing, including the leading space.
		Assert.Equal(" SCORE 950pt", Text("BF_SCORE"));
		// Each stat is drawn as a row of carets.
		Assert.Equal("GUARD ^     SPEED ^^^^^", Text("BF_LINE_2"));
		// In arcade the CPU label gives no text.
		Assert.Null(Text("BF_CPU"));
		NoErrors();
	}

	[Fact]
	public void ALockedFighterShowsItsUnlockConditionAndIsNotChosen()
	{
		StartAtTitle();
		Run("tap TitleSceneManager.BtnArcade", "wait 1.5", "tap UnitChoiceButton#10.ButtonAction");

		// Tapping a locked fighter leaves the earlier choice, KNIGHT, in place.
		Assert.Equal(UnitId.ID.KNIGHT, Find<UnitSelectPanel>().GetUnitId());
		// The unlock lines are padded to a fixed width.
		Assert.Equal(" CLEAR ARCADE MODE     ", Text("BF_LINE_2"));
		Assert.Equal(" WITH WARRIOR          ", Text("BF_LINE_3"));
		NoErrors();
	}

	[Fact]
	public void InVsTheCpuSwitchMakesSecondPlayerTheComputer()
	{
		StartAtTitle();
		Run("tap TitleSceneManager.BtnVs", "wait 1.5");
		Assert.Equal("1P", Text("BF_CPU"));
		// In vs, both panels show the CPU switch.
		Assert.True(Find<UnitSelectPanel>(0).BF_CPU.gameObject.activeInHierarchy && Find<UnitSelectPanel>(1).BF_CPU.gameObject.activeInHierarchy);
		// Toggling panel 1 affects only the second player's flag.
		Run("tap UnitSelectPanel#1.DoSwitchCpuFlg", "tap SelectSceneManager.GoBattle", "wait 1.5");

		Assert.Equal("BattleScene", Scene);
		Assert.False(Global.Instance.GetShareData().mUnit1CpuFlg);
		Assert.True(Global.Instance.GetShareData().mUnit2CpuFlg);
		NoErrors();
	}

	[Fact]
	public void GoingToBattleSavesBothFightersAndStartsAFreshPlayRecord()
	{
		StartAtTitle();
		// This coin value should be wiped when the battle starts.
		Global.Instance.GetPlaySD().AddScoreDetailValue(ScoreDetailId.ID.COIN, 7);
		Run("tap TitleSceneManager.BtnArcade", "wait 1.5", "tap UnitChoiceButton#2.ButtonAction", "tap SelectSceneManager.GoBattle", "wait 1.5");

		Assert.Equal("BattleScene", Scene);
		Assert.Equal(GameModeId.ID.ARCADE, Global.Instance.GetPlaySD().GetGameMode());
		Assert.Equal(0, Global.Instance.GetPlaySD().GetScoreDetailValue(ScoreDetailId.ID.COIN));
		Restart();
		// The selection is only checked after Restart, which proves it reached the saved file;
		// button #2 is WARRIOR.
		Assert.Equal((int)UnitId.ID.WARRIOR, Global.Instance.GetSystemSD().mLastSelectUnit1P);
		NoErrors();
	}

	[Theory]
	[InlineData("BtnRanking", "RankingScene")]
	[InlineData("BtnBack", "TitleScene")]
	public void RankingAndBackLeaveTheSelectScreen(string button, string scene)
	{
		StartAtTitle();
		Run("tap TitleSceneManager.BtnArcade", "wait 1.5", "tap SelectSceneManager." + button, "wait 1.5");
		Assert.Equal(scene, Scene);
		NoErrors();
	}
}
