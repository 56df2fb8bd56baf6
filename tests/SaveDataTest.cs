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
		Assert.Equal(80, Global.Instance.GetSystemSD().mTotalPlayTime);

		// The save before the last one is kept as the backup.
		File.Delete(Path.Combine(SAVE_DIR, "sfssd.bytes"));
		Restart();
		Assert.Equal(75, Global.Instance.GetSystemSD().mTotalPlayTime);
	}
}
