using UnityEngine;

/// <summary>
/// Opens when a bout ends and the run goes on. Its buttons are wired in the scene to BtnContinue
/// and BtnExit.
/// </summary>
public class ContinueBoard : MonoBehaviour
{
	public BattleSceneManager BATTLE_SCENE_MANAGER;
	public BitmapFont BF_RESULT;
	public BitmapFont BF_CONTINUE;

	/// <summary>
	/// retryFlg: the bout is played again (VS, or a won tutorial) rather than continued after a
	/// lost single-player bout. loseFlg: 1P lost. cpuRivalFlg: 2P is the computer, so the outcome
	/// is told from 1P's side.
	/// </summary>
	public void OpenContinueBoard(bool retryFlg, bool loseFlg, bool cpuRivalFlg)
	{
		if (cpuRivalFlg) {
			BF_RESULT.UpdateString(loseFlg ? "YOU LOSE" : "YOU WIN");
		} else {
			BF_RESULT.UpdateString(loseFlg ? "2P WIN" : "1P WIN");
		}
		BF_CONTINUE.UpdateString(retryFlg ? "RETRY" : "CONTINUE");

		gameObject.SetActive(true);
	}

	public void BtnContinue()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		gameObject.SetActive(false);
		BATTLE_SCENE_MANAGER.DoContinue();
	}

	public void BtnExit()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		gameObject.SetActive(false);
		BATTLE_SCENE_MANAGER.DoExit();
	}
}
