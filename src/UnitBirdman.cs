/*
 * Drives a bird unit whose sling attacks mostly lift it with DoUnitJump. Gravity drops to 0.05
 * during the airborne bottom-right glide and to 0.6 during the side dash. mBonusJumpNum counts
 * rightward dashes with upward power since the last landing, and each such dash gets less lift;
 * SubLanding resets the count. Every attack sets a pose index that the gravity, friction and power
 * overrides read back.
 */
using UnityEngine;

/// <summary>
/// バードマン.
/// </summary>
public class UnitBirdman : BaseUnit {
	private const float JUMP_POWER = 1.5f;
	private const int PIC_IDX_ATK_T = 10;
	private const int PIC_IDX_ATK_TR = 11;
	private const int PIC_IDX_ATK_R = 12;
	private const int PIC_IDX_ATK_BRJ = 13;
	private const int PIC_IDX_ATK_BRL = 14;
	private const int PIC_IDX_ATK_B = 15;

	/// <summary>
	/// Grows by one for each RIGHT attack with positive powerY and is reset to 0 in SubLanding
	/// after the base handling.
	/// </summary>
	private int mBonusJumpNum;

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
		return UnitId.ID.BIRDMAN;
	}

	/// <summary>
	/// 重力の大きさを割合で取得.
	/// </summary>
	/// <returns>重力の割合</returns>
	protected override float SubGetGravityRatio() {
		// Because gravity depends on the current pose, ChangePic in SubDoAttack also changes how
		// fast the bird falls.
		switch (GetPicIndex()) {
			case PIC_IDX_ATK_BRJ:
				return 0.05f;
			case PIC_IDX_ATK_R:
				return 0.6f;
		}
		return 0.75f;
	}

	/// <summary>
	/// ユニット更新時の通過地点.
	/// </summary>
	/// <param name="deltaTime">経過時間</param>
	protected override void SubUnitUpdate(float deltaTime) {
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
		return EffectId.ID.PUNCH;
	}

	/// <summary>
	/// 現在の攻撃サウンドを取得.
	/// </summary>
	/// <returns>現在の攻撃で使用されるサウンドのID</returns>
	protected override SoundId.ID SubGetNowAttackSound() {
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

		// Default sound for branches that do not override it. Exactly one sound plays at the end,
		// whatever the direction.
		SoundId.ID sound = SoundId.ID.SE_MOVE_BLOW;
		switch (dir) {
			case SlingDirectionId.ID.TOP:
				// Horizontal movement is applied only when DoUnitJump returns true.
				if (DoUnitJump(powerY * JUMP_POWER * 1.1f)) {
					DoWalk(powerX * 0.5f);
				}
				ChangePic(PIC_IDX_ATK_T);
				sound = SoundId.ID.SE_MOVE_SLASH_L;
				break;

			case SlingDirectionId.ID.TOP_RIGHT:
				if (DoUnitJump(powerY * JUMP_POWER * 1.1f)) {
					DoWalk(powerX * 1.2f);
				}
				ChangePic(PIC_IDX_ATK_TR);
				break;

			case SlingDirectionId.ID.RIGHT:
				DoWalk(powerX * JUMP_POWER);
				if (powerY > 0) {
					// Lift shrinks by 0.1 for each earlier dash: powerY 1 after two dashes gives 1
					// × 1.5 - 0.2 = 1.3. Zero or negative powerY sets vertical movement to 0 and
					// leaves the counter unchanged.
					DoJump(powerY * JUMP_POWER * 1.0f - mBonusJumpNum * 0.1f);
					mBonusJumpNum++;
				} else {
					DoJump(0);
				}
				ChangePic(PIC_IDX_ATK_R);
				break;

			case SlingDirectionId.ID.BOTTOM_RIGHT:
				if (IsJumping()) {
					DoWalk(powerX * 1.8f);
					DoUnitJump(powerY * JUMP_POWER * 1.8f);
					ChangePic(PIC_IDX_ATK_BRJ);
					sound = SoundId.ID.SE_MOVE_SWING;
				} else {
					// The ground version adds a fixed 1.0 in the facing direction, which was set
					// from the sign of powerX: powerX -0.5 gives -1.0 - 1.0 = -2.0.
					DoWalk(powerX * 2.0f + (IsLeft() ? -1 : 1) * 1.0f);
					ChangePic(PIC_IDX_ATK_BRL);
					sound = SoundId.ID.SE_MOVE_SLASH_L;
				}
				break;

			case SlingDirectionId.ID.BOTTOM:
				if (IsJumping()) {
					DoWalk(powerX * 1);
					// The airborne drop scales powerY by JUMP_POWER twice, a factor of 2.25. On
					// the ground the sign is reversed and the T pose is reused.
					DoUnitJump(powerY * JUMP_POWER * JUMP_POWER);
					ChangePic(PIC_IDX_ATK_B);
					sound = SoundId.ID.SE_MOVE_SWING;
				} else {
					DoWalk(0);
					DoUnitJump(powerY * JUMP_POWER * (-1));
					ChangePic(PIC_IDX_ATK_T);
					sound = SoundId.ID.SE_MOVE_SLASH_L;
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
		base.SubLanding(jumpMoveY);
		// Cleared after base.SubLanding so that the next flight starts with full dash lift.
		mBonusJumpNum = 0;
	}

	/// <summary>
	/// 溜め状態か別技状態なら1.0異のスライド摩擦を返す.
	/// </summary>
	/// <returns>スライド摩擦</returns>
	protected override float SubGetLandFriction() {
		if (IsCharging()) {
			// Twice the shared charging friction, both while charging and for any pose not listed.
			// TR, BRJ and B stop sharply at 20.
			return CHARGING_LAND_FRICTION * 2;
		}
		switch (GetPicIndex()) {
			case PIC_IDX_ATK_TR:
				return 20f;
			case PIC_IDX_ATK_R:
				return 5f;
			case PIC_IDX_ATK_BRJ:
				return 20f;
			case PIC_IDX_ATK_BRL:
				return 3f;
			case PIC_IDX_ATK_B:
				return 20f;
		}
		return CHARGING_LAND_FRICTION * 2;
	}

	/// <summary>
	/// CPUの攻撃.
	/// </summary>
	/// <param name="enemy">敵ユニットクラス</param>
	protected override void SubDoCpuAction(BaseUnit enemy) {
		if (IsAbleNextCpuCharge()) {
			// When the enemy is level or higher, 60% of turns face the enemy. Those turns then
			// charge at 20..70 (or 160..110 facing left) 70% of the time, and otherwise at -45 or
			// -135.
			if (enemy.GetPosY() >= GetPosY() && RandomManager.Instance.GetRand() < 0.6f) {
				float deg = 0;
				SetLeftFlg(enemy.GetPosX() < GetPosX());
				if (RandomManager.Instance.GetRand() < 0.7f) {
					deg = (IsLeft() ? 160f : 20f) + RandomManager.Instance.GetFloatRand(0, 50) * (IsLeft() ? -1 : 1);
				} else {
					deg = (IsLeft() ? -135f : -45f);
				}
				ChargeStart(RandomManager.Instance.GetFloatRand(0.1f, 0.2f), deg);
			} else if (RandomManager.Instance.GetRand() < 0.9f || !IsAttacking()) {
				float deg = GetEnemyPosDeg(enemy);
				if (RandomManager.Instance.GetRand() < 0.6f) {
					if (180 >= deg && deg > 120) {
						deg -= 20 + 20 * RandomManager.Instance.GetRand();
					} else if (0 <= deg && deg < 60) {
						deg += 20 + 20 * RandomManager.Instance.GetRand();
					}
				}
				ChargeStart(RandomManager.Instance.GetFloatRand(0.1f, 0.2f), deg);
			}
		}
		// Always set, so the bird waits 0.2..0.5 between decisions even when no charge starts.
		SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.2f, 0.5f));
	}
}
