using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdUnlockTest : GameTest
{
	[Fact]
	public void OnlyAFinishedAdUnlocksTheFighterAndTheUnlockIsSaved()
	{
		StartAtTitle();
		Run("tap TitleSceneManager.BtnArcade", "wait 1.5", "tap UnitChoiceButton#10.ButtonAction", "tap UnitUnlockButton.ButtonAction", "wait 1");
		Assert.Equal("AdUnlockScene", Scene);

		// The music stopped for the ad plays again once it is over, whatever its result.
		Assert.Matches(@"\[sound\] stop (\S+)\n\[ad\] shown: Skipped\n\[sound\] play \1 ", Output("tap AdUnlockSceneManager.BtnLookAd"));
		Assert.Equal("???", Text("BF_NAME"));
		Assert.False(Global.Instance.GetRankingSD().CheckUnlock(UnitId.ID.GUNMAN));

		// An ad's result comes only from the ad service.
		Run("tap AdUnlockSceneManager.AdsCallbackSuccess Finished");
		Assert.Single(Engine.Errors);
		Engine.Errors.Clear();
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
