/*
 * Runs the battle scene. It sets up colors, cameras and HUDs for the game mode, advances the world
 * each frame unless a pause board is open, and routes touches to one of two power rings that steer
 * units 0 and 1. Split-screen is used only in VS mode with a human second player. Then the first
 * camera is turned upside down and the score board is hidden, while the second HUD, pause board
 * and camera are shown. Exiting stops the music and closes the curtain toward the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BattleSceneManager : BaseSceneManager 
{
	public SceneChangeCurtain	CURTAIN;
	public DebugPanel			DEBUG_PANEL;
	public MainCamera 			CAMERA1;
	public MainCamera		 	CAMERA2;
	public WorldManager			WORLD_MANAGER;
	public TutorialBoard		TUTORIAL_BOARD;
	public ScoreBoard			SCORE_BOARD;
	public WorldHud			 	WORLD_HUD1;
	public WorldHud			 	WORLD_HUD2;
	public PauseBoard		 	PAUSE_BOARD1;
	public PauseBoard		 	PAUSE_BOARD2;
	public PowerRing		 	POWER_RING1;
	public PowerRing		 	POWER_RING2;
	public Image                IMG_TOP_MASK;
	public Image                IMG_BOTTOM_MASK;
	public Image                IMG_LEFT_TOP_MASK;
	public Image                IMG_LEFT_BOTTOM_MASK;
	public Image                IMG_RIGHT_TOP_MASK;
	public Image                IMG_RIGHT_BOTTOM_MASK;

	private GameModeId.ID		mGameMode;
	private bool			 	mTwinCamera;


	protected override void SubAwake()
	{
		base.SubAwake();

        mGameMode = Global.Instance.GetPlaySD().GetGameMode();

        IMG_TOP_MASK.color = ColorMaster.GetThemeColor(mGameMode, true);
        IMG_BOTTOM_MASK.color = ColorMaster.GetThemeColor(mGameMode, false);

        IMG_LEFT_TOP_MASK.color = IMG_TOP_MASK.color;
        IMG_LEFT_BOTTOM_MASK.color = IMG_BOTTOM_MASK.color;

        IMG_RIGHT_TOP_MASK.color = IMG_TOP_MASK.color;
        IMG_RIGHT_BOTTOM_MASK.color = IMG_BOTTOM_MASK.color;

		// Example: VS with mUnit2CpuFlg true, or any mode other than VS, gives a single camera and
		// keeps the score board.
		mTwinCamera = ((mGameMode == GameModeId.ID.VS) && !Global.Instance.GetShareData().mUnit2CpuFlg);

		CAMERA2.gameObject.SetActive(mTwinCamera);
		MyGameobjectUtil.SetLocalEulerZ(CAMERA1.gameObject, mTwinCamera ? 180 : 0);

		SCORE_BOARD.gameObject.SetActive( !mTwinCamera );
		WORLD_HUD2.gameObject.SetActive(mTwinCamera);
		PAUSE_BOARD2.gameObject.SetActive(mTwinCamera);

		MyGameobjectUtil.SetLocalPositionY(WORLD_HUD1.gameObject, mTwinCamera ? -60 : 60);
		MyGameobjectUtil.SetLocalPositionY(PAUSE_BOARD1.gameObject, mTwinCamera ? -60 : 60);
		MyGameobjectUtil.SetLocalPositionY(IMG_BOTTOM_MASK.gameObject, mTwinCamera ? -120 : 0);

		TUTORIAL_BOARD.gameObject.SetActive(mGameMode == GameModeId.ID.TUTORIAL);

		SCORE_BOARD.InitScoreBoard(mGameMode, mTwinCamera);
		// The world is built here in Awake, before Start runs the first per-second update that
		// calls UpdateWorldBySec.
		WORLD_MANAGER.InitWorld(mGameMode, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetShareData().mUnitId2P);

		DEBUG_PANEL.gameObject.SetActive( Global.Instance.IsDebug() );
	}

	protected override void SubStart()
	{
        base.SubStart();
		CURTAIN.OpenCurtain();
	}

	protected override void SubUpdate(float deltaTime)
	{
		base.SubUpdate(deltaTime);

		// While either pause board is open, the world, both cameras and the score board all stay
		// frozen.
		if(IsPausing())
		{
			return;
		}

        WORLD_MANAGER.UpdateWorld(deltaTime);

		float zoomOutR1 = WORLD_MANAGER.GetUnitZoomOutRatio(0);
		float zoomOutR2 = WORLD_MANAGER.GetUnitZoomOutRatio(1);
		float zoomOutR = zoomOutR1 < zoomOutR2 ? zoomOutR1 : zoomOutR2;

		if(CAMERA2.gameObject.activeInHierarchy)
		{
            // In split-screen the cameras are crossed: the first, rotated camera follows unit 1
            // and the second follows unit 0.
            CAMERA1.MoveCamera(WORLD_MANAGER.GetUnitPosRatioX(1), WORLD_MANAGER.GetUnitPosRatioY(1));
            CAMERA2.MoveCamera(WORLD_MANAGER.GetUnitPosRatioX(0), WORLD_MANAGER.GetUnitPosRatioY(0));
		}
		else
		{
            CAMERA1.MoveCamera(WORLD_MANAGER.GetUnitPosRatioX(0), WORLD_MANAGER.GetUnitPosRatioY(0));
		}

		// The score board is active only without split-screen, as set in SubAwake.
		if(SCORE_BOARD.gameObject.activeInHierarchy)
		{
			SCORE_BOARD.UpdateScoreBoard(deltaTime);
		}
	}

	protected override void SubUpdateBySec()
	{
		base.SubUpdateBySec();

		if(IsPausing())
		{
			return;
		}
		WORLD_MANAGER.UpdateWorldBySec();
	}

	protected override void SubBackKeyAction()
	{
		// Escape toggles only the first pause board, though an open second board also stops the
		// game through IsPausing.
		PAUSE_BOARD1.SwitchPauseBoard();
	}

	public void TouchBegan(Vector2 pos)
	{
		if(IsPausing())
		{
			return;
		}

        // With a single view every touch drives ring 1 and unit 0. In split-screen a touch with
        // negative y goes to ring 1 and unit 0, and any other touch to ring 2 and unit 1. Example:
        // y = -200 controls unit 0 and y = 150 controls unit 1.
        if (!mTwinCamera || pos.y < 0)
        {
            POWER_RING1.InputStart(pos);
        }
        else
        {
            POWER_RING2.InputStart(pos);
        }
	}

	public void TouchMove(Vector2 pos)
	{
		if(IsPausing())
		{
			return;
		}

        if (!mTwinCamera || pos.y < 0)
        {
            POWER_RING1.InputMove(pos);
            // After the ring takes the new position, its current angle and power are passed to the
            // unit on every move.
            WORLD_MANAGER.InputMoveForUnit(0, POWER_RING1.GetInputDeg(), POWER_RING1.GetInputPower());
        }
        else
        {
            POWER_RING2.InputMove(pos);
            WORLD_MANAGER.InputMoveForUnit(1, POWER_RING2.GetInputDeg(), POWER_RING2.GetInputPower());
        }
	}

	public void TouchEnd(Vector2 pos)
	{
		if(IsPausing())
		{
			return;
		}

		if (!mTwinCamera || pos.y < 0)
		{
			POWER_RING1.InputEnd(pos);
			// Releasing hands the ring's final angle and power to the unit after the ring has
			// processed the end position.
			WORLD_MANAGER.InputFinishForUnit(0, POWER_RING1.GetInputDeg(), POWER_RING1.GetInputPower());
		}
		else
		{
			POWER_RING2.InputEnd(pos);
			WORLD_MANAGER.InputFinishForUnit(1, POWER_RING2.GetInputDeg(), POWER_RING2.GetInputPower());
		}
    }

	public void DoContinue()
	{
		WORLD_MANAGER.DoContinue();
	}

	public void DoExit()
	{
		AudioManager.Instance.StopBgm();

		// The tutorial returns to the title, every other mode to fighter selection.
		if(mGameMode == GameModeId.ID.TUTORIAL)
		{
			CURTAIN.CloseCurtain(false, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "TitleScene");
		}
		else
		{
			CURTAIN.CloseCurtain(false, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "SelectScene");
		}
	}

	private bool IsPausing()
	{
		return PAUSE_BOARD1.IsOpenPauseBoard() || PAUSE_BOARD2.IsOpenPauseBoard();
	}
}
