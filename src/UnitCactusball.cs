/*
 * Drives a rolling cactus unit. SubUnitUpdate steps through LIST_PIC_ROLLING once per
 * ROLLING_INTERVAL and writes the frame into the SpriteRenderer that belongs to the current pose,
 * so the entry, top-right, right and bottom-right poses share one spin. SubDoAttack sets impulses
 * and a pose. SubLanding bounces the rolling poses back up after a hard landing. Both downward
 * directions share one handling and the bottom-right pose.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// カクタスボール.
/// </summary>
public class UnitCactusball : BaseUnit {
	private const float JUMP_POWER = 2.0f;
	private const int PIC_IDX_ATK_T = 10;
	private const int PIC_IDX_ATK_TR = 11;
	private const int PIC_IDX_ATK_R = 12;
	private const int PIC_IDX_ATK_BR = 13;
	private const int PIC_IDX_ATK_B = 14;
	private const float ROLLING_INTERVAL = 0.025f;

	/// <summary>
	/// Frames shared by all four rolling renderers; a single index advances through them.
	/// </summary>
	public List<Sprite> LIST_PIC_ROLLING;
	/// <summary>
	/// Each renderer receives frames only while its matching pose is active; the others keep their
	/// last frame.
	/// </summary>
	public SpriteRenderer SPRITE_ENTRY;
	public SpriteRenderer SPRITE_ATK_TR;
	public SpriteRenderer SPRITE_ATK_R;
	public SpriteRenderer SPRITE_ATK_BR;

	private int mRollingPicIndex;
	/// <summary>
	/// Starts full, so the first frame change happens one interval after updates begin.
	/// </summary>
	private float mRollingCount = ROLLING_INTERVAL;

	/// <summary>
	/// ユニット初期化時の通過地点.
	/// </summary>
	protected override void SubInitUnit() {
	}

	/// <summary>
	/// ユニットIDを取得.
	/// </summary>
	/// <returns>ユニットID</returns>
	protected override UnitId.ID SubGetUnitId() {
		return UnitId.ID.CACTUSBALL;
	}

	/// <summary>
	/// 重力の大きさを割合で取得.
	/// </summary>
	/// <returns>重力の割合</returns>
	protected override float SubGetGravityRatio() {
		return 1.6f;
	}

	/// <summary>
	/// ユニット更新時の通過地点.
	/// </summary>
	/// <param name="deltaTime">経過時間</param>
	protected override void SubUnitUpdate(float deltaTime) {
		// The counter resets to the full interval instead of carrying the overshoot, so at most
		// one frame step happens per update. A 0.05 s update still advances only one frame.
		mRollingCount -= deltaTime;
		if (mRollingCount <= 0) {
			mRollingCount = ROLLING_INTERVAL;
			mRollingPicIndex++;
			// Wraps to 0 after the last frame so the spin loops.
			if (mRollingPicIndex >= LIST_PIC_ROLLING.Count) {
				mRollingPicIndex = 0;
			}
			switch (GetPicIndex()) {
				case POSE_IDX_ENTRY:
					SPRITE_ENTRY.sprite = LIST_PIC_ROLLING[mRollingPicIndex];
					break;
				case PIC_IDX_ATK_TR:
					SPRITE_ATK_TR.sprite = LIST_PIC_ROLLING[mRollingPicIndex];
					break;
				case PIC_IDX_ATK_R:
					SPRITE_ATK_R.sprite = LIST_PIC_ROLLING[mRollingPicIndex];
					break;
				case PIC_IDX_ATK_BR:
					SPRITE_ATK_BR.sprite = LIST_PIC_ROLLING[mRollingPicIndex];
					break;
			}
		}
	}

	/// <summary>
	/// 現在の波紋の強さを取得.
	/// </summary>
	/// <returns>現在の波紋の強さ</returns>
	protected override int SubGetNowBodyPower() {
		switch (GetPicIndex()) {
			case POSE_IDX_STAND:
				return 0;
		}
		return GetParam().mAttackPower;
	}

	/// <summary>
	/// 現在の攻撃エフェクトを取得.
	/// </summary>
	/// <returns>現在の攻撃で使用されるエフェクトのID</returns>
	protected override EffectId.ID SubGetNowAttackEffect() {
		// Only the T pose slashes. Every other pose, standing included, reports the punch effect
		// and the blow sound.
		switch (GetPicIndex()) {
			case PIC_IDX_ATK_T:
				return EffectId.ID.SLASH;
		}
		return EffectId.ID.PUNCH;
	}

	/// <summary>
	/// 現在の攻撃サウンドを取得.
	/// </summary>
	/// <returns>現在の攻撃で使用されるサウンドのID</returns>
	protected override SoundId.ID SubGetNowAttackSound() {
		switch (GetPicIndex()) {
			case PIC_IDX_ATK_T:
				return SoundId.ID.SE_SLASH;
		}
		return SoundId.ID.SE_BLOW;
	}

	/// <summary>
	/// 飛ばした方向と溜め具合で、各種処理を行う.
	/// </summary>
	/// <param name="dir">飛ばした方向</param>
	/// <param name="powerX">x軸の強さ</param>
	/// <param name="powerY">y軸の強さ</param>
	protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY) {
		SetLeftFlg(powerX < 0);

		// TOP overrides this with a slash sound, and the grounded downward launches use
		// SE_DARK_BALL_M. The chosen sound plays once after the switch.
		SoundId.ID sound = SoundId.ID.SE_MOVE_SWING;
		switch (dir) {
			case SlingDirectionId.ID.TOP:
				if (DoUnitJump(powerY * JUMP_POWER)) {
					DoWalk(powerX * 0.5f);
				}
				ChangePic(PIC_IDX_ATK_T);
				sound = SoundId.ID.SE_MOVE_SLASH_M;
				break;

			case SlingDirectionId.ID.TOP_RIGHT:
				// Top-right lifts 1.3 times harder than TOP. Walking is applied only when
				// DoUnitJump returns true.
				if (DoUnitJump(powerY * JUMP_POWER * 1.3f)) {
					DoWalk(powerX * 1.2f);
				}
				ChangePic(PIC_IDX_ATK_TR);
				break;

			case SlingDirectionId.ID.RIGHT:
				// powerX 1 rolls 1.8 on the ground and 1.25 in the air.
				DoWalk(powerX * (IsJumping() ? 1.25f : 1.8f));
				ChangePic(PIC_IDX_ATK_R);
				break;

			case SlingDirectionId.ID.BOTTOM_RIGHT:
				if (IsJumping()) {
					ChangePic(PIC_IDX_ATK_BR);
					DoJump(powerY * JUMP_POWER * 0.75f);
					DoWalk(powerX * 1.5f);
				} else {
					// On the ground the vertical power is negated at full JUMP_POWER, so powerY
					// 0.5 gives -1.0. In the air it keeps its sign at 0.75 strength, giving 0.75.
					DoJump(powerY * JUMP_POWER * (-1));
					DoWalk(powerX * 1.5f);
					ChangePic(PIC_IDX_ATK_BR);
					sound = SoundId.ID.SE_DARK_BALL_M;
				}
				break;

			case SlingDirectionId.ID.BOTTOM:
				// Handled exactly like BOTTOM_RIGHT, including the bottom-right pose.
				if (IsJumping()) {
					ChangePic(PIC_IDX_ATK_BR);
					DoJump(powerY * JUMP_POWER * 0.75f);
					DoWalk(powerX * 1.5f);
				} else {
					DoJump(powerY * JUMP_POWER * (-1));
					DoWalk(powerX * 1.5f);
					ChangePic(PIC_IDX_ATK_BR);
					sound = SoundId.ID.SE_DARK_BALL_M;
				}
				break;
		}
		AudioManager.Instance.PlayOneShotSe(sound);
	}

	/// <summary>
	/// 着地時の挙動.
	/// </summary>
	/// <param name="jumpMoveY">着地前のjumpMoveY</param>
	protected override void SubLanding(float jumpMoveY) {
		// 着地後に跳ね返る、子ども用
		int idx = -1;
		// The pose is recorded before base.SubLanding so that ChangePic can restore it on a
		// bounce; other poses leave idx at -1.
		switch (GetPicIndex()) {
			case PIC_IDX_ATK_TR:
			case PIC_IDX_ATK_R:
			case PIC_IDX_ATK_BR:
				idx = GetPicIndex();
				break;
		}

		base.SubLanding(jumpMoveY);

		// 跳ね返らせる
		if (idx > 0 && jumpMoveY < -1.2f) {
			// A landing at -1.5 keeps 80% of horizontal speed and bounces back at 1.2. Landings
			// softer than -1.2 do not bounce.
			DoWalk(GetWalkMoveX() * 0.8f);
			DoJump(jumpMoveY * (-0.8f));
			ChangePic(idx);

			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_DARK_BALL_M);
		}
	}

	/// <summary>
	/// 溜め状態か別技状態なら1.0異のスライド摩擦を返す.
	/// </summary>
	/// <returns>スライド摩擦</returns>
	protected override float SubGetLandFriction() {
		// The charging check comes first. Then T gives 20, TR 5, R 2, BR 5 and B 20; any other
		// pose gets the charging constant.
		if (IsCharging()) {
			return CHARGING_LAND_FRICTION;
		}
		switch (GetPicIndex()) {
			case PIC_IDX_ATK_T:
				return 20f;
			case PIC_IDX_ATK_TR:
				return 5f;
			case PIC_IDX_ATK_R:
				return 2f;
			case PIC_IDX_ATK_BR:
				return 5f;
			case PIC_IDX_ATK_B:
				return 20f;
		}
		return CHARGING_LAND_FRICTION;
	}

	/// <summary>
	/// CPUの攻撃.
	/// </summary>
	/// <param name="enemy">敵ユニットクラス</param>
	protected override void SubDoCpuAction(BaseUnit enemy) {
		if (IsAbleNextCpuCharge()) {
			bool skipFlg = false;
			// In the top-right or bottom-right rolling poses, 30% of ready turns skip charging,
			// which lets the roll continue.
			switch (GetPicIndex()) {
				case PIC_IDX_ATK_TR:
				case PIC_IDX_ATK_BR:
					skipFlg = true;
					break;
			}
			if (skipFlg && RandomManager.Instance.GetRand() < 0.3f) {
				// スキップ
			} else {
				float deg = GetEnemyPosDeg(enemy);
				if (RandomManager.Instance.GetRand() < 0.5f) {
					// Half the time the angle is replaced. In the air it aims at -105 or -75,
					// depending on which side the enemy is on. On the ground, an enemy angle above
					// 120 becomes -150..-120, one below 60 becomes -60..-30, and otherwise half
					// the time it becomes a value between -60 and -120.
					if (IsJumping()) {
						deg = (enemy.GetPosX() < GetPosX() ? -105f : -75f);
					} else {
						if (180 >= deg && deg > 120) {
							deg = RandomManager.Instance.GetFloatRand(-150f, -120f);
						} else if (0 <= deg && deg < 60) {
							deg = RandomManager.Instance.GetFloatRand(-60f, -30f);
						} else if (RandomManager.Instance.GetRand() < 0.5f) {
							deg = RandomManager.Instance.GetFloatRand(-60f, -120f);
						}
					}
				}
				ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), deg);
			}
		}
		// The wait time is set on every call, whether or not a charge starts.
		SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.7f));
	}
}
