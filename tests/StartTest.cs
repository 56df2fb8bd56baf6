/*
 * Follows start-up from the first scene to the title and on to each next screen, driven by saved
 * system data and scripted taps.
 */
using Xunit;

public class StartTest : GameTest
{
	[Fact]
	public void UnderAMinuteOfPlayGoesToFirstPlayElseToTheTitleWithTheSavedSettings()
	{
		Start();
		// With fresh save data, start-up goes to the first-play screen.
		Assert.Equal("FirstPlayScene", Scene);

		// Sixty units of play time are enough to skip first play.
		Global.Instance.GetSystemSD().AddTotalPlayTime(60);
		Global.Instance.GetSystemSD().mSlingRange = 8;
		Global.Instance.GetSystemSD().mReverseInputFlg = true;
		Global.Instance.GetSystemSD().SetLastSelectUnit(UnitId.ID.GUNMAN, true);
		Global.Instance.GetSystemSD().SetLastSelectUnit(UnitId.ID.MONK, false);
		Global.Instance.SaveSystemSD();
		Restart();
		Start();

		Assert.Equal("TitleScene", Scene);
		ShareData share = Global.Instance.GetShareData();
		// The single saved sling range is copied to both players.
		Assert.Equal(8, share.mSlingRange1P);
		Assert.Equal(8, share.mSlingRange2P);
		Assert.True(share.mReverseInput1P && share.mReverseInput2P);
		// The true flag stores the 1P choice, and false stores the 2P choice.
		Assert.Equal(UnitId.ID.GUNMAN, share.mUnitId1P);
		Assert.Equal(UnitId.ID.MONK, share.mUnitId2P);
		NoErrors();
	}

	[Fact]
	public void FirstPlaySavesTheDirectionAndStartsATutorialAgainstTheDoll()
	{
		Start();
		Run("tap FirstPlaySceneManager.SetDirectionFlg true");
		// The direction is written to system data as soon as it is tapped.
		Assert.True(Global.Instance.GetSystemSD().mReverseInputFlg);

		Run("tap FirstPlaySceneManager.BtnGameStart");
		WaitForBout();
		Assert.Equal(GameModeId.ID.TUTORIAL, Global.Instance.GetPlaySD().GetGameMode());
		Assert.Equal(UnitId.ID.DOLL, Unit(1).GetParam().mUnitId);
		Assert.True(Unit(1).IsCpu());
		// The tutorial runs five rounds and begins at the first.
		Assert.Equal("1 / 5", Text("BF_ROUND"));
		NoErrors();
	}

	[Fact]
	public void TitleShowsArcadeAndEndlessOnlyFromAnArcadeScoreOf1200()
	{
		StartAtTitle();
		// Below the 1200 threshold, only the game-start button is listed.
		Assert.Contains("  buttons: BTN_GAMESTART\n", Output("show"));

		SaveArcadeBestOf1200();
		StartAtTitle();
		Assert.Contains("  buttons: BTN_ARCADE BTN_ENDLESS\n", Output("show"));
		NoErrors();
	}

	[Theory]
	[InlineData("BtnArcade", "SelectScene")]
	[InlineData("BtnEndless", "SelectScene")]
	[InlineData("BtnGoTutorial", "BattleScene")]
	[InlineData("BtnGoOption", "OptionScene")]
	public void EachTitleButtonLeadsToItsScene(string button, string scene)
	{
		// The score of 1200 makes the arcade and endless buttons available to tap.
		SaveArcadeBestOf1200();
		StartAtTitle();
		Run("tap TitleSceneManager." + button, "wait 1");
		Assert.Equal(scene, Scene);
		NoErrors();
	}

	[Fact]
	public void VsResetsBothWinCountsAndShowsBothPanels()
	{
		StartAtTitle();
		// Non-zero counts show that the reset really happens.
		Global.Instance.GetShareData().mVsWinNum1P = 3;
		Global.Instance.GetShareData().mVsWinNum2P = 2;
		Run("tap TitleSceneManager.BtnVs", "wait 1");
		Assert.Equal("SelectScene", Scene);
		Assert.Equal(GameModeId.ID.VS, Global.Instance.GetShareData().mGameMode);
		Assert.Equal(0, Global.Instance.GetShareData().mVsWinNum1P + Global.Instance.GetShareData().mVsWinNum2P);
		// Vs adds a second select panel at index 1.
		Assert.NotNull(Find<UnitSelectPanel>(1));
		NoErrors();
	}
}
