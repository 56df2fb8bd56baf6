/*
 * Shows or hides a button that starts an ad-based unit unlock. InitUnitUnlockButton stores the
 * target and keeps the button visible only for an id other than ZERO. ButtonAction writes that
 * target to the shared data, plays a click and closes the curtain toward "AdUnlockScene".
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitUnlockButton : MonoBehaviour
{
	//-------------
	// properties
	//-------------
	public SceneChangeCurtain CURTAIN;

	//-------------
	// private
	//-------------
	private UnitId.ID mTargetUnit;

	public void InitUnitUnlockButton(UnitId.ID id)
	{
		mTargetUnit = id;
		bool isActive = (id != UnitId.ID.ZERO);
		gameObject.SetActive(isActive);
	}

	public void ButtonAction()
	{
		// The target is written before the curtain starts closing, so it is already in the shared
		// data when the scene change begins.
		Global.Instance.GetShareData().mUnlockTargetUnitId = mTargetUnit;

		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		CURTAIN.CloseCurtain(true,
		                     Global.Instance.GetShareData().mUnitId1P,
		                     Global.Instance.GetSystemSD().mTotalPlayTime,
		                     "AdUnlockScene");
	}
}
