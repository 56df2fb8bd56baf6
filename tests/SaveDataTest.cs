/*
 * Saves data, rebuilds Global with Restart and checks what is read back from the files in
 * SAVE_DIR.
 */
using System.IO;
using Xunit;

public class SaveDataTest : GameTest
{
	[Fact]
	public void SystemDataIsReadBackByANewGlobalAndFromTheBackupWhenTheMainFileIsMissing()
	{
		Global.Instance.GetSystemSD().AddTotalPlayTime(75);
		Global.Instance.SaveSystemSD();
		Global.Instance.GetSystemSD().AddTotalPlayTime(5);
		Global.Instance.SaveSystemSD();

		Restart();
		// Both saves add up, so 75 + 5 gives 80.
		Assert.Equal(80, Global.Instance.GetSystemSD().mTotalPlayTime);

		// The save before the last one is kept as the backup.
		File.Delete(Path.Combine(SAVE_DIR, "sfssd.bytes"));
		Restart();
		// Without the main file, the first save's 75 is read back.
		Assert.Equal(75, Global.Instance.GetSystemSD().mTotalPlayTime);
	}

	[Fact]
	public void PlayAndRankingDataSurviveARestart()
	{
		Global.Instance.GetPlaySD().InitPlaySaveData(GameModeId.ID.ENDLESS);
		Global.Instance.GetPlaySD().mRoundNum = 4;
		// Play data and ranking data are saved by separate calls, and both are needed before the
		// restart.
		Global.Instance.SavePlaySD();
		Global.Instance.GetRankingSD().InsertEndlessScore(UnitId.ID.ANGEL, 12);
		Global.Instance.SaveRankingSD();

		Restart();
		Assert.Equal(GameModeId.ID.ENDLESS, Global.Instance.GetPlaySD().GetGameMode());
		Assert.Equal(4, Global.Instance.GetPlaySD().mRoundNum);
		Assert.Equal(12, Global.Instance.GetRankingSD().GetEndlessScore(0));
		Assert.Equal(UnitId.ID.ANGEL, Global.Instance.GetRankingSD().GetEndlessUnitId(0));
	}
}
