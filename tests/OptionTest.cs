/*
 * Walks the option screen from the title: the volume buttons, the ad switch and the play-time
 * text. Restart afterward shows that Back saved the changes.
 */
using Xunit;

public class OptionTest : GameTest
{
	[Fact]
	public void VolumeBarsAdSwitchAndPlayTimeWorkAndBackSaves()
	{
		StartAtTitle();
		Run("tap TitleSceneManager.BtnGoOption", "wait 1");
		// The minute saved by StartAtTitle plus the few seconds played since then reads "00:01:0".
		Assert.StartsWith("00:01:0", Text("BF_PLAY_TIME"));

		// Button #3 sets the BGM volume to 4. BGM bar 3 is then opaque and bar 4 dimmed.
		Run("tap OptionVolumeButton#3.BtnAction");
		OptionSceneManager option = Find<OptionSceneManager>();
		Assert.Equal(4, Global.Instance.GetSystemSD().mVolumeBgm);
		Assert.Equal(1f, option.LIST_BGM_BTN[3].GetComponent<UnityEngine.UI.Image>().color.a);
		Assert.True(option.LIST_BGM_BTN[4].GetComponent<UnityEngine.UI.Image>().color.a < 1f);

		Run("tap OptionVolumeButton#12.BtnAction");
		Assert.Equal(3, Global.Instance.GetSystemSD().mVolumeSe);

		Run("tap OptionSceneManager.BtnSetAdFlg false");
		Assert.Equal("INVALID AD BONUS", Text("BF_AD_INFO"));
		Assert.True(option.BTN_AD_ENABLE.image.color.a < 1f);

		Run("tap OptionSceneManager.BtnBack", "wait 1");
		Assert.Equal("TitleScene", Scene);
		Restart();
		Assert.Equal(4, Global.Instance.GetSystemSD().mVolumeBgm);
		Assert.Equal(3, Global.Instance.GetSystemSD().mVolumeSe);
		Assert.False(Global.Instance.GetSystemSD().IsEnableAd());
		NoErrors();
	}
}
