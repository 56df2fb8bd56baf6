/*
 * Checks that Escape opens the pause board only once the bout accepts the menu and that pausing
 * freezes the computer. It also checks that closing the board saves the sling settings and that
 * give-up knocks out 1P.
 */
using Xunit;

public class PauseTest : GameTest
{
	[Fact]
	public void PauseOpensOnlyDuringABoutAndSavesRangeAndDirectionOnClose()
	{
		StartAtTitle();
		// Escape one second after GoBattle comes before the bout allows the menu, so nothing
		// opens.
		Run("tap TitleSceneManager.BtnArcade", "wait 1.5", "tap SelectSceneManager.GoBattle", "wait 1", "key Escape");
		Assert.False(Find<PauseBoard>().IsOpenPauseBoard());

		WaitForBout();
		Run("key Escape");
		Assert.True(Find<PauseBoard>().IsOpenPauseBoard());
		Assert.Equal("SLING RANGE", Text("BF_RANGE"));
		float x = Unit(1).GetPosX();
		// A second of frames while paused leaves 2P where it was.
		Program.Wait(1);
		Assert.Equal(x, Unit(1).GetPosX());

		Run("tap PauseBoard.SetSlingRange 9", "tap PauseBoard.SetSlingDirection true", "key Escape");
		Assert.Null(Text("BF_RANGE"));
		Restart();
		Assert.Equal(9, Global.Instance.GetSystemSD().mSlingRange);
		Assert.True(Global.Instance.GetSystemSD().mReverseInputFlg);
	}

	[Fact]
	public void GiveUpEndsTheBout()
	{
		StartBout("BtnArcade");
		Run("key Escape", "tap PauseBoard.DoGiveup");
		Assert.False(Find<PauseBoard>().IsOpenPauseBoard());
		Assert.Equal(0, Unit(0).GetLife());
		Program.Wait(4);
		Assert.Equal("YOU LOSE", Text("BF_RESULT"));
		NoErrors();
	}
}
