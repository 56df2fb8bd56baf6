/*
 * Drives whole bouts through the host's text commands ("tap", "touch", "wait", "key") and single
 * frames, then reads the fighters, boards and visible texts to check the outcome. Each test
 * reaches a running bout through the GameTest helpers: StartBout, or StartAtTitle followed by
 * WaitForBout. The tests that time a launch first set 2P's CPU flag to false. Every test ends by
 * asserting that the engine logged no errors.
 */
using Xunit;

public class BattleTest : GameTest
{
	[Fact]
	public void ASlingInputMovesAndAttacksAndAHitCountsAComboAndLowersLife()
	{
		StartBout("BtnArcade");
		// Holding 2P still and placing it 0.3 to the right of 1P keeps it within reach of the
		// launch, so the frame loop below sees the hit.
		Unit(1).SetCpuFlg(false);
		Unit(1).SetPosX(Unit(0).GetPosX() + 0.3f);
		float startX = Unit(0).GetPosX();
		// Pulling left launches the fighter right, toward the opponent.
		Run("touch down 0 -100", "touch move -50 -100", "wait 0.1", "touch up -50 -100");
		// A twentieth of a second of frames lets the launch start before the position and attack
		// state are read.
		Program.Wait(0.05f);
		Assert.True(Unit(0).GetPosX() > startX);
		Assert.True(Unit(0).IsAttacking());

		int life = Unit(1).GetLife();
		// Frames run until 2P's life changes, at most 120 of them, so a miss fails the next
		// assertion instead of looping forever.
		for (int i = 0; i < 120 && Unit(1).GetLife() == life; i++) Program.Frame();
		Assert.True(Unit(1).GetLife() < life);
		Assert.Equal(1, Unit(0).GetComboNum());
		// Half a second lets the life bars catch up; the precision of 3 compares to three decimal
		// places.
		Program.Wait(0.5f);
		LifeBar bar = Find<LifeBar>();
		Assert.Equal(Unit(1).GetLifeRatio(), bar.BAR_2P.transform.localScale.x, 3);
		Assert.Equal(1f, bar.BAR_1P.transform.localScale.x, 3);
		NoErrors();
	}

	[Fact]
	public void LucifersUpwardPullInTheAirFiresTheLargeBallThatLandsAndBursts()
	{
		// This score is saved before StartAtTitle restarts the game, so the new session loads it
		// from the save files.
		Global.Instance.GetRankingSD().UpdateArcadeBestScore(UnitId.ID.KNIGHT, 1);
		Global.Instance.SaveRankingSD();
		StartAtTitle();
		Run("tap TitleSceneManager.BtnArcade", "wait 1.5", "tap UnitChoiceButton#18.ButtonAction", "tap SelectSceneManager.GoBattle");
		WaitForBout();
		Assert.Equal(UnitId.ID.LUCIFER, Unit(0).GetParam().mUnitId);
		Unit(1).SetCpuFlg(false);

		// The first pull goes 50 down; the second, 0.2 seconds later, goes 50 up, and that pull
		// must leave a BulletDarkBallL enabled.
		Run("touch down 0 -100", "touch move 0 -150", "touch up 0 -150", "wait 0.2", "touch down 0 -100", "touch move 0 -50", "touch up 0 -50");
		BulletDarkBallL ball = Find<BulletDarkBallL>();
		Assert.True(ball.IsObjEnable());
		bool burst = false;
		// burst records whether picture 5 of the ball's list was shown in any frame before the
		// ball disabled itself, within 300 frames.
		for (int i = 0; i < 300 && ball.IsObjEnable(); i++) {
			Program.Frame();
			burst |= ball.SPRITE.sprite == ball.LIST_PIC[5];
		}
		Assert.True(burst);
		Assert.False(ball.IsObjEnable());
		NoErrors();
	}

	[Fact]
	public void AKnockoutEndsTheBoutAndALossOffersContinue()
	{
		StartBout("BtnArcade");
		KnockOut(0);
		Program.Wait(4);
		Assert.False(World.IsAbleOpenMenu());
		Assert.Equal("YOU LOSE", Text("BF_RESULT"));
		Assert.Equal("CONTINUE", Text("BF_CONTINUE"));
		NoErrors();
	}

	[Fact]
	public void ContinueInArcadeCountsAContinueAndRestartsTheBout()
	{
		StartBout("BtnArcade");
		// The computer, hit as it lands the last blow, is still blinking when the player continues.
		Unit(1).AddDamage(10, false, EffectId.ID.ZERO, SoundId.ID.SE_ZERO);
		KnockOut(0);
		// Frames run until the continue text shows and 2P's body group is hidden mid-blink, at
		// most 600 of them; the assertion after Continue then shows that it is visible again.
		for (int i = 0; i < 600 && (Text("BF_CONTINUE") == null || Unit(1).BODY_GROUP.activeSelf); i++) Program.Frame();
		Run("tap ContinueBoard.BtnContinue");
		Assert.Null(Text("BF_RESULT"));
		WaitForBout();
		Assert.Equal(1, Global.Instance.GetPlaySD().GetScoreDetailValue(ScoreDetailId.ID.CONTINUE));
		Assert.Equal(Unit(0).GetParam().mMaxLife, Unit(0).GetLife());
		Assert.True(Unit(1).BODY_GROUP.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ExitFromTheContinueBoardLeavesForSelect()
	{
		StartBout("BtnArcade");
		KnockOut(0);
		Program.Wait(4);
		Run("tap ContinueBoard.BtnExit", "wait 1");
		Assert.Equal("SelectScene", Scene);
		NoErrors();
	}

	[Fact]
	public void TheTutorialStepFollowsTheDollsLifeAndExitGoesToTheTitle()
	{
		StartAtTitle();
		Run("tap TitleSceneManager.BtnGoTutorial");
		WaitForBout();
		BaseUnit doll = Unit(1);
		// A life ratio of 0.6 must show step "3 / 5", and 0.3 must show "5 / 5".
		doll.SetLifeRatio(0.6f);
		Program.Wait(0.1f);
		Assert.Equal("3 / 5", Text("BF_ROUND"));
		doll.SetLifeRatio(0.3f);
		Program.Wait(0.1f);
		Assert.Equal("5 / 5", Text("BF_ROUND"));

		KnockOut(1);
		Program.Wait(4);
		Assert.Equal("CONGRATULATIONS !", Text("BF_ROUND"));
		Assert.Equal("RETRY", Text("BF_CONTINUE"));
		Run("tap ContinueBoard.BtnExit", "wait 1");
		Assert.Equal("TitleScene", Scene);
		NoErrors();
	}
}
