/*
 * Runs one two-unit fight as a state machine that is advanced every frame by UpdateWorld.
 * UpdateWorld calls UpdateByState first, then steps the units, hit stop, background and HUDs.
 * InitWorld, DoContinue and GoNextStage build or swap units and then enter ENTRY. ChangeState runs
 * each state's one-time setup, mostly loading mStateWaitTime, and UpdateByState counts that timer
 * down and picks the next state. LIST_UNIT keeps the 1P unit at index 0 and the 2P unit at index
 * 1. UpdateWorldBySec is a separate tick that owns the arcade limit timer and the max combo
 * record.
 */
using System.Collections.Generic;
using UnityEngine;

//ワールドモデル
public class WorldManager : MonoBehaviour {

	/// <summary>
	/// Normal flow: ENTRY or RETRY, then READY, BATTLE, BATTLE_FINISH and RESULT. After RESULT the
	/// game goes to ADD_SCORE_ARCADE or ENDLESS_NEXT_WAIT and then GO_NEXT_STAGE and back to ENTRY,
	/// or to GAME_OVER, or it stays in RESULT while the continue board waits for an outside call.
	/// </summary>
	private enum STATE {
		INIT,
		ENTRY,
		RETRY,
		READY,
		BATTLE,
		BATTLE_FINISH,
		ADD_SCORE_ARCADE,
		ENDLESS_NEXT_WAIT,
		GO_NEXT_STAGE,
		RESULT,
		GAME_OVER,
	}

	/// <summary>
	/// Units walk at this many position units per unit of deltaTime, so ENTRY's 0.675 walk from 0.9
	/// to 0.225 takes 0.675.
	/// </summary>
	private const float ENTRY_MOVE_SPEED = 1.0f;
	private const float ENTRY_MOVE_POS_X = 0.75f;
	private const float READY_WAIT_TIME = 1.0f;

	private const float CURTAIN_OPEN_TIME = 0.5f;

	/// <summary>
	/// The arcade timer fills up to this value during READY and then counts down by one per
	/// UpdateWorldBySec call in BATTLE.
	/// </summary>
	private const int LIMIT_TIME = 99;

	/// <summary>
	/// A full life bar is worth 100 LIFE_BONUS points, paid out one per tick in ADD_SCORE_ARCADE.
	/// </summary>
	private const int MAX_LIFE_BONUS_VALUE = 100;

	public GameObject UNIT_POOL = null;
	public GameObject PREFAB_COIN = null;
	public GameObject PREFAB_SHADOW = null;
	public List<WorldHud> LIST_WORLD_HUD = null;
	public List<BaseUnit> LIST_UNIT = null;
	public GameObject WORLD = null;
	public Background BACKGROUND = null;
	public ContinueBoard CONTINUE_BOARD = null;
	public ResultBoard RESULT_BOARD = null;
	public ScoreBoard SCORE_BOARD = null;

	private GameModeId.ID mGameMode;

	private STATE mState = STATE.INIT;
	/// <summary>
	/// Countdown loaded by ChangeState and clamped at 0 by UpdateByState; RESULT sets it to -1 so
	/// its handler runs only once.
	/// </summary>
	private float mStateWaitTime = 0.0f;
	/// <summary>
	/// Interval timer for READY's beeps; it is never reset on entry, so a leftover value carries
	/// over between rounds.
	/// </summary>
	private float mSubStateWaitTime = 0.0f;

	/// <summary>
	/// Scales only unit and CPU time; state timers, hit stop, background and HUD use the raw
	/// deltaTime.
	/// </summary>
	private float mBattleSpeed = 0.9f;

	private float mHitStopTime = 0.0f;

	private int mLifeBonus = 0;
	/// <summary>
	/// -1 means no limit, which is every mode but arcade; 0..99 is the arcade timer.
	/// </summary>
	private int mLimitTime = LIMIT_TIME;

	/// <summary>
	/// Remembered so that DoContinue rerolls a side that was picked at random instead of keeping
	/// its unit.
	/// </summary>
	private bool mRandomFlg1p = false;
	private bool mRandomFlg2p = false;

	/// <summary>
	/// Units are created only while LIST_UNIT is short. 1P must be created first, because the 2P
	/// colour flag and GetEnemyUnitId both read GetUnit(0).
	/// </summary>
	public void InitWorld(GameModeId.ID mode, UnitId.ID unit1p, UnitId.ID unit2p) {
		
		mGameMode = mode;

		mHitStopTime = 0.0f;
		SetWorldShakePos(0.0f, 0.0f);

		mRandomFlg1p = (unit1p == UnitId.ID.RANDOM);
		if (mRandomFlg1p) {
			unit1p = Global.Instance.GetShareData().GetPlayableRandomUnit(UnitId.ID.ZERO);
		}
		mRandomFlg2p = (unit2p == UnitId.ID.RANDOM);
		if (mRandomFlg2p) {
			unit2p = Global.Instance.GetShareData().GetPlayableRandomUnit(UnitId.ID.ZERO);
		}

		//ユニットの作成
		if (LIST_UNIT.Count < 1) {
			BaseUnit unit = CreateUnit(unit1p);
			unit.SetCpuFlg(Global.Instance.GetShareData().mUnit1CpuFlg);
			LIST_UNIT.Add(unit);
			SetHudUnitId(true, unit.GetParam().mUnitId);
		}
		if (LIST_UNIT.Count < 2) {
			bool cpuFlg = Global.Instance.GetShareData().mUnit2CpuFlg;
			// Tutorial forces a CPU DOLL, VS keeps the chosen unit2p, and the other modes draw the
			// enemy for the current round.
			if (mode == GameModeId.ID.TUTORIAL) {
				unit2p = UnitId.ID.DOLL;
				cpuFlg = true;
			} else if (mode == GameModeId.ID.VS) {
			} else {
				unit2p = GetEnemyUnitId(mode == GameModeId.ID.ARCADE, Global.Instance.GetPlaySD().mRoundNum);
				if (mode == GameModeId.ID.ARCADE) {
					SCORE_BOARD.EnterArcadeNextStage(1, unit2p);
				}
			}
			BaseUnit unit = CreateUnit(unit2p);
			unit.SetCpuFlg(cpuFlg);
			// The 2P colour flag is set only for a mirror match, where both units have the same
			// unit id.
			unit.Set2pColorFlg(GetUnit(0).GetParam().mUnitId == unit2p);
			if (mGameMode == GameModeId.ID.ARCADE) {
				unit.PREFAB_COIN = PREFAB_COIN;
			}		 
			LIST_UNIT.Add(unit);
			SetHudUnitId(false, unit.GetParam().mUnitId);
		}

		//背景の設定
		BACKGROUND.ChangeField(GetUnit(RandomManager.Instance.GetIntRand(0, 2)).GetParam().mHomeField);

		//状態の更新
		ChangeState(STATE.ENTRY);
	}

	/// <summary>
	/// Arcade counts the continue in the score details and VS restarts play time. A random side
	/// gets a fresh unit and a full ENTRY walk; otherwise RETRY reuses both units where they stand.
	/// </summary>
	public void DoContinue() {

		if (mGameMode == GameModeId.ID.ARCADE) {
			Global.Instance.GetPlaySD().AddScoreDetailValue(ScoreDetailId.ID.CONTINUE, 1);
		} else if (mGameMode == GameModeId.ID.VS) {
			SCORE_BOARD.ResetPlayTime();
		}

		if (mRandomFlg1p || mRandomFlg2p) {
			if (mRandomFlg1p) {
				BaseUnit unit = CreateUnit(Global.Instance.GetShareData().GetPlayableRandomUnit(GetUnit(0).GetParam().mUnitId));
				unit.SetCpuFlg(GetUnit(0).IsCpu());
				// Insert before remove: [A, B] becomes [N, A, B], and removing index 1 leaves [N,
				// B], so the old unit is destroyed only after the new one is in place.
				LIST_UNIT.Insert(0, unit);
				SetHudUnitId(true, unit.GetParam().mUnitId);
				LIST_UNIT[1].DoUnitRemove();
				LIST_UNIT.RemoveAt(1);
				// Mirror colouring is rechecked because the 1P unit changed.
				GetUnit(1).Set2pColorFlg(unit.GetParam().mUnitId == GetUnit(1).GetParam().mUnitId);
			}
			if (mRandomFlg2p) {
				BaseUnit unit = CreateUnit(Global.Instance.GetShareData().GetPlayableRandomUnit(GetUnit(1).GetParam().mUnitId));
				// The new unit copies the CPU flag of the unit it replaces; [A, B] becomes [A, N,
				// B] and index 2 is removed.
				unit.SetCpuFlg(GetUnit(1).IsCpu());
				unit.Set2pColorFlg(GetUnit(0).GetParam().mUnitId == unit.GetParam().mUnitId);
				LIST_UNIT.Insert(1, unit);
				SetHudUnitId(false, unit.GetParam().mUnitId);
				LIST_UNIT[2].DoUnitRemove();
				LIST_UNIT.RemoveAt(2);
			}

			//背景の設定
			BACKGROUND.ChangeField(GetUnit(RandomManager.Instance.GetIntRand(0, 2)).GetParam().mHomeField);

			//状態の更新
			ChangeState(STATE.ENTRY);
		} else {
			//状態の更新
			ChangeState(STATE.RETRY);
		}
	}

	public void GoNextStage() {
		
		// The round is raised before the enemy is chosen, so the draw and the arcade score board
		// use the new round.
		Global.Instance.GetPlaySD().mRoundNum++;

		//相手の作成
		UnitId.ID unitId = GetEnemyUnitId(mGameMode == GameModeId.ID.ARCADE, Global.Instance.GetPlaySD().mRoundNum);
		BaseUnit unit = CreateUnit(unitId);
		unit.SetCpuFlg(true);
		if (mGameMode == GameModeId.ID.ARCADE) {
			unit.PREFAB_COIN = PREFAB_COIN;
			SCORE_BOARD.EnterArcadeNextStage(Global.Instance.GetPlaySD().mRoundNum, unitId);
		}
		// [P, E] becomes [P, N, E] and the last entry, the old enemy, is removed; the enemy after
		// a stage is always a CPU.
		LIST_UNIT.Insert(1, unit);
		SetHudUnitId(false, unit.GetParam().mUnitId);
		int removeIndex = LIST_UNIT.Count - 1;
		LIST_UNIT[removeIndex].DoUnitRemove();
		LIST_UNIT.RemoveAt(removeIndex);

		//背景の設定
		BACKGROUND.ChangeField(unit.GetParam().mHomeField);
		//状態の更新
		ChangeState(STATE.ENTRY);
	}

	public bool IsAbleOpenMenu() {
		return mState == STATE.BATTLE;
	}

	/// <summary>
	/// Works only while the opponent is alive. It zeroes the caller's own life and applies a
	/// 1-point hit so damage handling runs, and the BATTLE check then ends the round. It returns
	/// false when nothing was done.
	/// </summary>
	public bool DoGiveup(bool is1p) {
		BaseUnit my = GetUnit(is1p ? 0 : 1);
		BaseUnit your = GetUnit(is1p ? 1 : 0);
		if (my != null && your != null && your.IsLive()) {
			my.SetLifeValue(0);
			my.AddDamage(1, !my.IsLeft(), EffectId.ID.ZERO, SoundId.ID.SE_ZERO);
			return true;
		}
		return false;
	}

	public void UpdateWorld(float deltaTime) {

		// BATTLE_FINISH runs everything at quarter speed, so its 0.5 curtain wait lasts 2.0 of
		// real deltaTime.
		if (mState == STATE.BATTLE_FINISH) {
			deltaTime *= 0.25f;
		}

		// State logic runs before the units, so a state change made this frame already decides
		// whether input and CPU act.
		UpdateByState(deltaTime);

		float updateTime = deltaTime * mBattleSpeed;

		//ヒットストップ
		if (mHitStopTime > 0.0f) {
			// Hit stop freezes the units and counts down in raw deltaTime; the world shakes by up
			// to ±0.005 on each axis and snaps back to the origin when the stop ends.
			mHitStopTime -= deltaTime;
			if (mHitStopTime <= 0.0f) {
				SetWorldShakePos(0.0f, 0.0f);
			} else {
				SetWorldShakePos((RandomManager.Instance.GetRand() - 0.5f) * 0.01f, (RandomManager.Instance.GetRand() - 0.5f) * 0.01f);
			}
		} else {
			//操作
			if (IsAbleControl()) {
				//CPUの操作
				BaseUnit unit1 = GetUnit(0);
				BaseUnit unit2 = GetUnit(1);
				if (unit1 != null && unit2 != null) {
					if (unit1.IsCpu()) {
						unit1.DoCpuAction(unit2, updateTime);
					}
					if (unit2.IsCpu()) {
						unit2.DoCpuAction(unit1, updateTime);
					}
				}
			}

			//ユニットの更新
			foreach (BaseUnit unit in LIST_UNIT) {

				unit.UpdateObj(updateTime);

				//ダメージの処理
				if (unit.GetDamageInfo().IsDamaging()) {
					// The stop length is damage/80, so 40 damage gives 0.5; DoHitStop keeps the
					// longer stop when several hits land together.
					DoHitStop(unit.GetDamageInfo().mDamageValue / 80.0f);
					// Clears the damage info so the same hit does not start another stop on the
					// next frame.
					unit.GetDamageInfo().InitDamageInfo();
				}
			}
		}
		
		//背景の更新
		BACKGROUND.UpdateBackground(deltaTime);

		//UIの更新
		for (int i = 0; i < 2; i++) {
			WorldHud hud = LIST_WORLD_HUD[i];
			if (hud.gameObject.activeInHierarchy) {
				// Each active HUD gets both units, whichever side it shows.
				hud.UpdateWorldHud(deltaTime, GetUnit(0), GetUnit(1));
			}
		}

		//タイムの更新
		if (mState == STATE.BATTLE) {
			SCORE_BOARD.AddPlayTime(deltaTime);
		}
	}

	public void UpdateWorldBySec() {
		//マックスコンボ更新
		if (mGameMode == GameModeId.ID.ARCADE && GetUnit(0).GetComboNum() > Global.Instance.GetPlaySD().GetScoreDetailValue(ScoreDetailId.ID.MAX_COMBO)) {
			Global.Instance.GetPlaySD().UpdateScoreDetailValue(ScoreDetailId.ID.MAX_COMBO, GetUnit(0).GetComboNum());
		}

		//制限時間処理
		if (mState == STATE.BATTLE && mLimitTime >= 0) {
			mLimitTime--;
			if (mLimitTime <= 0) {
				mLimitTime = 0;
				ChangeState(STATE.BATTLE_FINISH);
			}
			SetHudLimitTime(mLimitTime);
		}
	}
	
	/// <summary>
	/// Input is dropped outside BATTLE or BATTLE_FINISH, while the unit is taking damage, and for
	/// CPU units.
	/// </summary>
	public void InputMoveForUnit(int unitIndex, float deg, float power) {
		if (!IsAbleControl()) {
			return;
		}
		BaseUnit unit = GetUnit(unitIndex);
		if (unit != null && !unit.IsDamaging() && !unit.IsCpu()) {
			unit.InputMove(deg, power);
		}
	}

	public void InputFinishForUnit(int unitIndex, float deg, float power) {
		if (!IsAbleControl()) {
			return;
		}
		BaseUnit unit = GetUnit(unitIndex);
		if (unit != null && !unit.IsDamaging() && !unit.IsCpu()) {
			unit.InputFinish(deg, power);
		}
	}

	public float GetUnitPosRatioX(int unitIndex) {
		const float BATTLE_MIN_X = -1.5f / 2.0f;
		const float BATTLE_MAX_X = 1.5f / 2.0f;
		BaseUnit unit = GetUnit(unitIndex);
		if (unit != null) {
			// Maps X from the range -0.75..0.75 onto 0..1 without clamping: 0 gives 0.5 and -0.225
			// gives 0.35.
			return (unit.GetPosX() - BATTLE_MIN_X) / (BATTLE_MAX_X - BATTLE_MIN_X);
		}
		return 0.0f;
	}

	public float GetUnitPosRatioY(int unitIndex) {
		const float BATTLE_MAX_Y = 1.0f;
		BaseUnit unit = GetUnit(unitIndex);
		if (unit != null) {
			// Returns Y divided by 1.0 without clamping; a missing unit gives 0.
			return (unit.GetPosY()) / (BATTLE_MAX_Y);
		}
		return 0.0f;
	}

	public float GetUnitZoomOutRatio(int unitIndex) {
		BaseUnit unit = GetUnit(unitIndex);
		if (unit != null) {
			// The result is 1 while |x| is at most 0.5 and 0 from 0.75 outward, linear in between:
			// |x| = 0.6 gives 0.6.
			float ret = 3.0f - Mathf.Abs(unit.GetPosX()) * 4.0f;
			if (ret < 0.0f) {
				ret = 0.0f;
			} else if (ret > 1.0f) {
				ret = 1.0f;
			}
			return ret;
		}
		return 0.0f;
	}

	private BaseUnit GetUnit(int unitIndex) {
		// Out-of-range indexes return null, which callers check, instead of throwing.
		if (unitIndex < 0 || LIST_UNIT.Count <= unitIndex) {
			return null;
		} else {
			return LIST_UNIT[unitIndex];
		}
	}

	private void DoHitStop(float time) {
		if (mHitStopTime < time) {
			mHitStopTime = time;
		}
	}

	private BaseUnit CreateUnit(UnitId.ID id) {
		// ZERO falls back to KNIGHT. The prefab is the UNIT_POOL child named by mNameFile, cloned
		// under WORLD at local (0, 0), and the caller must add the clone to LIST_UNIT.
		if (id == UnitId.ID.ZERO) {
			id = UnitId.ID.KNIGHT;
		}
		UnitParamData unitParam = UnitParamMaster.GetParam(id);
		GameObject prefab = UNIT_POOL.transform.Find(unitParam.mNameFile).gameObject;
		GameObject clone = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		clone.transform.SetParent(WORLD.transform);
		MyGameobjectUtil.SetLocalPositionXY(clone, 0.0f, 0.0f);
		BaseUnit unit = clone.GetComponent<BaseUnit>();
		unit.PREFAB_SHADOW = PREFAB_SHADOW;
		return unit;
	}

	/// <summary>
	/// Sets the state and runs its one-time setup. It is also called from inside UpdateByState, so
	/// a transition takes effect in that same frame.
	/// </summary>
	private void ChangeState(STATE state) {
		
		mState = state;
		
		switch (state) {
		case STATE.INIT:
			break;
		case STATE.ENTRY:
			//ユニット初期化
			for (int i = 0; i < 2; i++) {
				BaseUnit unit = GetUnit(i);
				if (unit != null) {
					// In endless after round 1, the 1P unit keeps its state, including life,
					// through InitUnit(false). Every other unit is fully reset and drained to 0 so
					// READY can fill it back up.
					if (i == 0 && mGameMode == GameModeId.ID.ENDLESS && Global.Instance.GetPlaySD().mRoundNum > 1) {
						unit.InitUnit(false);
					} else {
						unit.InitUnit(true);
						unit.SetLifeRatio(0.0f);
					}
					// Units start at ±0.9, 1P on the left facing right and 2P on the right facing
					// left.
					unit.SetPosX((i == 0 ? -ENTRY_MOVE_POS_X : ENTRY_MOVE_POS_X) * 1.2f);
					unit.SetLeftFlg(i == 1);
					unit.ChangeEntryPic();
					unit.SetPosY(0.0f);
				}
			}
			//制限時間の初期化
			mLimitTime = (mGameMode == GameModeId.ID.ARCADE) ? 0 : -1;
			SetHudLimitTime(mLimitTime);

			//VSスコアの更新
			if (mGameMode == GameModeId.ID.VS) {
				SetHudVsScore(Global.Instance.GetShareData().mVsWinNum1P, Global.Instance.GetShareData().mVsWinNum2P);
			}

			mStateWaitTime = CURTAIN_OPEN_TIME;

			AudioManager.Instance.PlayBgm(SoundId.ID.BGM_BATTLE, true);
			break;
		case STATE.RETRY:
			//ユニット初期化
			for (int i = 0; i < 2; i++) {
				BaseUnit unit = GetUnit(i);
				if (unit != null) {
					// RETRY does not reposition units and sets no wait, so there is no curtain and
					// the walk back to ±0.225 starts straight away from wherever each unit ended.
					unit.InitUnit(true);
					unit.ChangeEntryPic();
					unit.SetLifeRatio(0.0f);
					unit.SetPosY(0.0f);
				}
			}
			mStateWaitTime = 0.0f;

			AudioManager.Instance.PlayBgm(SoundId.ID.BGM_BATTLE, true);
			break;
		case STATE.READY:
			//ユニットの振る舞い変更
			for (int i = 0; i < 2; i++) {
				BaseUnit unit = GetUnit(i);
				if (unit != null) {
					if (i == 0 && mGameMode == GameModeId.ID.ENDLESS && Global.Instance.GetPlaySD().mRoundNum > 1) {
						//バウンスなしなので、何もしない
					} else {
						unit.SetLifeRatio(0.0f);
					}
				}
			}
			mStateWaitTime = READY_WAIT_TIME;
			break;
		case STATE.BATTLE:
			break;
		case STATE.BATTLE_FINISH:
			mStateWaitTime = CURTAIN_OPEN_TIME;

			AudioManager.Instance.StopBgm();
			break;
		case STATE.RESULT:
			mStateWaitTime = CURTAIN_OPEN_TIME;
			Global.Instance.SaveSystemSD();
			break;
		case STATE.ADD_SCORE_ARCADE:
			// Rounds life to the nearest point: a ratio of 0.734 gives 73.4 + 0.5, truncated to
			// 73.
			mLifeBonus = (int)(MAX_LIFE_BONUS_VALUE * GetUnit(0).GetLifeRatio() + 0.5f);
			break;
		case STATE.ENDLESS_NEXT_WAIT:
			mStateWaitTime = 2.5f;
			break;
		case STATE.GO_NEXT_STAGE:
			mStateWaitTime = CURTAIN_OPEN_TIME;
			break;
		case STATE.GAME_OVER:
			// Opens the result board with the total score from play data.
			RESULT_BOARD.OpenResultBoard(mGameMode, GetUnit(0).GetParam().mUnitId, Global.Instance.GetPlaySD().CalcTotalScore());
			AudioManager.Instance.PlayBgm(SoundId.ID.BGM_CLEAR, true);
			break;
		}
	}

	private void UpdateByState(float deltaTime) {

		// Only positive timers tick down, so RESULT's -1 stays as it is.
		if (mStateWaitTime > 0) {
			mStateWaitTime -= deltaTime;
			if (mStateWaitTime < 0.0f) {
				mStateWaitTime = 0.0f;
			}
		}

		switch (mState) {
		case STATE.INIT:
			break;
		case STATE.ENTRY:
		case STATE.RETRY:
			if (mStateWaitTime > 0) {
				// The curtain fades from 1 to 0 as the wait drops from 0.5 to 0.
				SetHudCurtainOpacity(mStateWaitTime / CURTAIN_OPEN_TIME);
			} else {
				SetHudCurtainOpacity(0.0f);
				bool isEnd = true;
				//ユニットの歩行
				for (int i = 0; i < 2; i++) {
					BaseUnit unit = GetUnit(i);
					if (unit == null) {
						// A missing unit keeps isEnd false, so the state never leaves ENTRY.
						isEnd = false;
						continue;
					}
					// The target is ±0.225. A unit that reaches it this frame still leaves isEnd
					// false; on the next frame it takes the stand branch, and READY follows only
					// once both units stand there.
					float destPosX = 0.3f * (i == 0 ? -ENTRY_MOVE_POS_X : ENTRY_MOVE_POS_X);
					float posX = unit.GetPosX();
					if (posX < destPosX) {
						unit.SetLeftFlg(false);
						posX += ENTRY_MOVE_SPEED * deltaTime;
						if (posX >= destPosX) {
							posX = destPosX;
							unit.ChangeStandPose();
							unit.SetLeftFlg(i == 1);
						}
						unit.SetPosX(posX);
						isEnd = false;
					} else if (posX > destPosX) {
						unit.SetLeftFlg(true);
						posX -= ENTRY_MOVE_SPEED * deltaTime;
						if (posX <= destPosX) {
							posX = destPosX;
							unit.ChangeStandPose();
							unit.SetLeftFlg(i == 1);
						}
						unit.SetPosX(posX);
						isEnd = false;
					} else {
						unit.ChangeStandPose();
					}
				}

				if (isEnd) {
					ChangeState(STATE.READY);
				}
			}
			break;
		case STATE.READY:
			//制限時間の更新（アーケードのみ）
			if (mLimitTime >= 0 && mLimitTime < LIMIT_TIME) {
				int calcTime = (int)(LIMIT_TIME * (1.0f - mStateWaitTime / READY_WAIT_TIME) + 0.5f);
				mLimitTime = mLimitTime > calcTime ? mLimitTime : calcTime;
				SetHudLimitTime(mLimitTime);
			}
			//ユニットの振る舞い変更(ピコピコ)
			for (int i = 0; i < 2; i++) {
				BaseUnit unit = GetUnit(i);
				if (unit != null) {
					if (i == 0 && mGameMode == GameModeId.ID.ENDLESS && Global.Instance.GetPlaySD().mRoundNum > 1) {
						//バウンスなしなので、何もしない
					} else {
						// Life fills from 0 to 1 over the one-second wait.
						unit.SetLifeRatio(1.0f - mStateWaitTime / READY_WAIT_TIME);
					}
				}
			}
			mSubStateWaitTime -= deltaTime;
			if (mSubStateWaitTime <= 0.0f) {
				// A beep plays at most every 0.05 of deltaTime while READY lasts.
				mSubStateWaitTime = 0.05f;
				AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_PI);
			}

			//時間で次の状態へ移行
			if (mStateWaitTime <= 0.0f) {
				ChangeState(STATE.BATTLE);
			}
			break;
		case STATE.BATTLE:
			// The doll's remaining life sets the tutorial step in mRoundNum, from 1 to 6: a ratio
			// of 0.6 gives 3, and 0 gives 6.
			if (mGameMode == GameModeId.ID.TUTORIAL) {
				BaseUnit unit2 = GetUnit(1);
				if (unit2 != null) {
					float lifeRatio = unit2.GetLifeRatio();
					if (lifeRatio > 0.85f) {
						Global.Instance.GetPlaySD().mRoundNum = 1;
					} else if (lifeRatio > 0.70f) {
						Global.Instance.GetPlaySD().mRoundNum = 2;
					} else if (lifeRatio > 0.55f) {
						Global.Instance.GetPlaySD().mRoundNum = 3;
					} else if (lifeRatio > 0.40f) {
						Global.Instance.GetPlaySD().mRoundNum = 4;
					} else if (lifeRatio > 0.0f) {
						Global.Instance.GetPlaySD().mRoundNum = 5;
					} else {
						Global.Instance.GetPlaySD().mRoundNum = 6;
					}
				}
			}
			for (int i = 0; i < 2; i++) {
				BaseUnit unit = GetUnit(i);
				// Either unit at 0 life ends the battle; break stops a second ChangeState call.
				if (unit != null && unit.GetLife() <= 0) {
					ChangeState(STATE.BATTLE_FINISH);
					break;
				}
			}
			break;
		case STATE.BATTLE_FINISH:
			if (mStateWaitTime <= 0.0f) {
				//勝ち負け振る舞い
				if (GetUnit(0).GetLifeRatio() > GetUnit(1).GetLifeRatio()) {
					GetUnit(0).DoGutsPose();
					if (mGameMode == GameModeId.ID.VS) {
						Global.Instance.GetShareData().mVsWinNum1P++;
					}
				} else {
					GetUnit(1).DoGutsPose();
					if (mGameMode == GameModeId.ID.VS) {
						Global.Instance.GetShareData().mVsWinNum2P++;
					}
				}
				//VSスコアの更新
				if (mGameMode == GameModeId.ID.VS) {
					SetHudVsScore(Global.Instance.GetShareData().mVsWinNum1P, Global.Instance.GetShareData().mVsWinNum2P);
				}

				//状態の更新
				ChangeState(STATE.RESULT);
			}
			break;
		case STATE.RESULT:
			// Runs once, when the clamped timer hits exactly 0, and -1 blocks any repeat. VS,
			// tutorial and non-final losses stay in RESULT with the continue board open.
			if (mStateWaitTime == 0.0f) {
				mStateWaitTime = -1.0f;
				if (GetUnit(0).GetLifeRatio() > GetUnit(1).GetLifeRatio()) {
					if (mGameMode == GameModeId.ID.ARCADE) {
						ChangeState(STATE.ADD_SCORE_ARCADE);
						AudioManager.Instance.PlayBgm(SoundId.ID.JINGLE_WIN, false);
					} else if (mGameMode == GameModeId.ID.ENDLESS) {
						ChangeState(STATE.ENDLESS_NEXT_WAIT);
						AudioManager.Instance.PlayBgm(SoundId.ID.JINGLE_WIN, false);
					} else if (mGameMode == GameModeId.ID.VS) {
						CONTINUE_BOARD.OpenContinueBoard(true, false, GetUnit(1).IsCpu());
						AudioManager.Instance.PlayBgm(GetUnit(1).IsCpu() ? SoundId.ID.BGM_VS_RESULT : SoundId.ID.BGM_BATTLE, false);
					} else if (mGameMode == GameModeId.ID.TUTORIAL) {
						CONTINUE_BOARD.OpenContinueBoard(true, false, true);
						AudioManager.Instance.PlayBgm(SoundId.ID.JINGLE_WIN, false);
					}
				} else {
					AudioManager.Instance.PlayBgm(SoundId.ID.JINGLE_LOSE, false);
					// In endless, a loss after round 1 ends the run; earlier losses offer a
					// continue.
					if (mGameMode == GameModeId.ID.ENDLESS && Global.Instance.GetPlaySD().mRoundNum > 1) {
						ChangeState(STATE.GAME_OVER);
					} else {
						CONTINUE_BOARD.OpenContinueBoard(mGameMode == GameModeId.ID.VS, true, GetUnit(1).IsCpu());
					}
				}
			}
			break;
		case STATE.ADD_SCORE_ARCADE:
			// Every 0.02 it first moves one second of remaining time into TIME_BONUS and then one
			// life point into LIFE_BONUS. Each pool ends with a 1.0 pause; 40 seconds and 73 life
			// take 40 ticks, a pause, 73 ticks and a pause.
			if (mStateWaitTime <= 0) {
				mStateWaitTime = 0.02f;
				if (mLimitTime > 0) {
					mLimitTime--;
					SetHudLimitTime(mLimitTime);
					Global.Instance.GetPlaySD().AddScoreDetailValue(ScoreDetailId.ID.TIME_BONUS, 1);
					AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_PI);
					if (mLimitTime <= 0) {
						mStateWaitTime = 1.0f;
					}
				} else if (mLifeBonus > 0) {
					mLifeBonus--;
					GetUnit(0).SetLifeRatio(mLifeBonus / (float)MAX_LIFE_BONUS_VALUE);
					Global.Instance.GetPlaySD().AddScoreDetailValue(ScoreDetailId.ID.LIFE_BONUS, 1);
					AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_PI);
					if (mLifeBonus <= 0) {
						mStateWaitTime = 1.0f;
					}
				} else {
					// A boss round ends the arcade run; any other round moves on.
					if (EncountMaster.IsBossRound(Global.Instance.GetPlaySD().mRoundNum)) {
						ChangeState(STATE.GAME_OVER);
					} else {
						ChangeState(STATE.GO_NEXT_STAGE);
					}
				}
			}
			break;
		case STATE.ENDLESS_NEXT_WAIT:
			if (mStateWaitTime <= 0) {
				ChangeState(STATE.GO_NEXT_STAGE);
			}
			break;
		case STATE.GO_NEXT_STAGE:
			// Only HUD 0's curtain closes, from 0 to 1 over 0.5, before GoNextStage swaps the
			// enemy and re-enters ENTRY.
			LIST_WORLD_HUD[0].SetCurtainOpacity(1.0f - mStateWaitTime / CURTAIN_OPEN_TIME);
			if (mStateWaitTime <= 0) {
				GoNextStage();
			}
			break;
		case STATE.GAME_OVER:
			break;
		}
	}

	/// <summary>
	/// BATTLE_FINISH still accepts input during the slow-motion finish.
	/// </summary>
	private bool IsAbleControl() {
		return mState == STATE.BATTLE || mState == STATE.BATTLE_FINISH;
	}

	/// <summary>
	/// Each HUD helper writes only to HUDs that are active in the hierarchy, so a hidden HUD misses
	/// updates made while it is hidden.
	/// </summary>
	private void SetHudLimitTime(int time) {
		for (int i = 0; i < 2; i++) {
			WorldHud hud = LIST_WORLD_HUD[i];
			if (hud.gameObject.activeInHierarchy) {
				hud.SetTime(time);
			}
		}
	}
	
	private void SetHudVsScore(int score1, int score2) {
		for (int i = 0; i < 2; i++) {
			WorldHud hud = LIST_WORLD_HUD[i];
			if (hud.gameObject.activeInHierarchy) {
				hud.SetVsScore(score1, score2);
			}
		}
	}

	private void SetHudUnitId(bool is1p, UnitId.ID id) {
		for (int i = 0; i < 2; i++) {
			WorldHud hud = LIST_WORLD_HUD[i];
			if (hud.gameObject.activeInHierarchy) {
				hud.SetUnitId(is1p, id);
			}
		}
	}

	private void SetHudCurtainOpacity(float opacity) {
		for (int i = 0; i < 2; i++) {
			WorldHud hud = LIST_WORLD_HUD[i];
			if (hud.gameObject.activeInHierarchy) {
				hud.SetCurtainOpacity(opacity);
			}
		}
	}

	private UnitId.ID GetEnemyUnitId(bool isArcade, int round) {

		// The seed mixes the round with the run's seed, so round 3 with seed 42 gives 342 and the
		// same run redraws the same enemies.
		int randomSeed = (round * 100) + Global.Instance.GetPlaySD().mRandomSeed;
		UnitId.ID ret;
		if (isArcade) {
			if (EncountMaster.IsBossRound(round)) {
				// The boss is always the 1P unit's rival; this needs the 1P unit to exist already.
				ret = GetUnit(0).GetParam().mRivalId;
			} else {
				ret = EncountMaster.GetEncountUnit(GetUnit(0).GetParam().mUnitId, GetUnit(0).GetParam().mRivalId, round, randomSeed);
			}
		} else {
			ret = EncountMaster.GetRandomUnit(GetUnit(0).GetParam().mUnitId, randomSeed);
		}
		return ret;
	}

	private void SetWorldShakePos(float x, float y) {
		// Shakes the whole world by moving this object's local position.
		MyGameobjectUtil.SetLocalPositionXY(gameObject, x, y);
	}
}
