using UnityEngine.Advertisements;
using Xunit;

public class AdUnlockTest : GameTest
{
	[Fact]
	public void OnlyAFinishedAdUnlocksTheFighterAndTheUnlockIsSaved()
	{
		StartAtTitle();
		Run("tap TitleSceneManager.BtnArcade", "wait 1.5", "tap UnitChoiceButton#10.ButtonAtion", "tap UnitUnlockButton.ButtonAction", "wait 1");
		Assert.Equal("AdUnlockScene", Scene);

		Run("tap AdUnlockSceneManager.BtnLookAd");
		Assert.Equal("???", Text("BF_NAME"));
		Assert.False(Global.Instance.GetRankingSD().CheckUnlock(UnitId.ID.GUNMAN));

		Advertisement.NextResult = ShowResult.Finished;
		Run("tap AdUnlockSceneManager.BtnLookAd");
		Assert.Equal("GUNMAN", Text("BF_NAME"));
		Assert.Equal(UnitId.ID.GUNMAN, Global.Instance.GetShareData().mUnitId1P);
		Restart();
		Assert.True(Global.Instance.GetRankingSD().CheckUnlock(UnitId.ID.GUNMAN));
		NoErrors();
	}
}
