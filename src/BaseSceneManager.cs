/*
 * Base for scene controllers that turns Unity callbacks into overridable hooks. It runs a
 * once-per-second hook that also adds a second to total play time, and it fires the back hook once
 * per Escape press rather than every frame it is held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BaseSceneManager : MonoBehaviour 
{
	private float mTimeMeter;
	private bool mEscapeKeyFlg;

	protected virtual void SubAwake()
	{

	}

	private void Awake()
	{
		SubAwake();
	}
		
	protected virtual void SubStart()
	{
		
	}

	private void Start()
	{
		mTimeMeter = 0f;
		mEscapeKeyFlg = false;

		SubStart();
		// Runs the per-second hook once at start, so subclasses get it immediately instead of
		// after a full second.
		SubUpdateBySec();
	}

	protected virtual void SubUpdate(float deltaTime)
	{
		
	}

	protected virtual void SubUpdateBySec()
	{

	}

	private void Update () 
	{
		mTimeMeter += Time.deltaTime;
		if(mTimeMeter >= 1f)
		{
			SubUpdateBySec();
			// The timer resets to zero instead of subtracting one, so a leftover fraction is
			// dropped, e.g. 0.03 of a 1.03 total.
			mTimeMeter = 0f;

			//実行時間集計
			Global.Instance.GetSystemSD().AddTotalPlayTime(1);
		}

		SubUpdate(Time.deltaTime);

		bool nowEscapeKeyFlg = Input.GetKey(KeyCode.Escape);
		if(!mEscapeKeyFlg && nowEscapeKeyFlg)
		{
			SubBackKeyAction();
		}
		mEscapeKeyFlg = nowEscapeKeyFlg;
	}
		
	protected virtual void SubOnPauseAction()
	{
		
	}

	protected virtual void SubOnResumeAction()
	{
		
	}
		
	protected virtual void SubBackKeyAction()
	{

	}

	protected virtual void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
		{
			SubOnPauseAction();
		}
		else
		{
			SubOnResumeAction();
		}
    }
}
