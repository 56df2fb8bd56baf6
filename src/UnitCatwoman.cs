/*
 * Drives a cat unit whose sling attacks map to a pose index that the power, effect, sound and
 * friction overrides read back. The side attack depends on state: in the air it uses the
 * bottom-right pose. Landing in that pose switches to the right pose, so an aerial strike carries
 * on as a ground dash. Gravity is fixed at 1.8.
 */
using UnityEngine;

/// <summary>
/// キャットウーマン.
/// </summary>
public class UnitCatwoman : BaseUnit {
	private const float JUMP_POWER = 1.8f;
	private const int PIC_IDX_ATK_T = 10;
	private const int PIC_IDX_ATK_TR = 11;
	private const int PIC_IDX_ATK_R = 12;
	private const int PIC_IDX_ATK_BR = 13;
	private const int PIC_IDX_ATK_B = 14;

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
		return UnitId.ID.CATWOMAN;
	}

	/// <summary>
	/// 重力の大きさを割合で取得.
	/// </summary>
	/// <returns>重力の割合</returns>
	protected override float SubGetGravityRatio() {
		return 1.8f;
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
			case PIC_IDX_ATK_R:
				// The R pose hits for half, and it uses the punch effect and blow sound instead of
				// slash. By integer division, mAttackPower 9 gives 4.
				return GetParam().mAttackPower / 2;
		}
		return GetParam().mAttackPower;
	}

	/// <summary>
	/// 現在の攻撃エフェクトを取得.
	/// </summary>
	/// <returns>現在の攻撃で使用されるエフェクトのID</returns>
	protected override EffectId.ID SubGetNowAttackEffect() {
		if (GetPicIndex() == PIC_IDX_ATK_R) {
			return EffectId.ID.PUNCH;
		}
		return EffectId.ID.SLASH;
	}

	/// <summary>
	/// 現在の攻撃サウンドを取得.
	/// </summary>
	/// <returns>現在の攻撃で使用されるサウンドのID</returns>
	protected override SoundId.ID SubGetNowAttackSound() {
		if (GetPicIndex() == PIC_IDX_ATK_R) {
			return SoundId.ID.SE_BLOW;
		}
		return SoundId.ID.SE_SLASH;
	}

	/// <summary>
	/// 飛ばした方向と溜め具合で、各種処理を行う.
	/// </summary>
	/// <param name="dir">飛ばした方向</param>
	/// <param name="powerX">x軸の強さ</param>
	/// <param name="powerY">y軸の強さ</param>
	protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY) {
		SetLeftFlg(powerX < 0);

		// Default sound, overridden by TOP, the grounded RIGHT and the grounded BOTTOM. The chosen
		// sound plays once after the switch.
		SoundId.ID sound = SoundId.ID.SE_MOVE_SLASH_M;
		switch (dir) {
			case SlingDirectionId.ID.TOP:
				if (DoUnitJump(powerY * JUMP_POWER * 1.35f)) {
					DoWalk(powerX * 0.5f);
				}
				ChangePic(PIC_IDX_ATK_T);
				sound = SoundId.ID.SE_MOVE_SLASH_S;
				break;

			case SlingDirectionId.ID.TOP_RIGHT:
				// A constant 1.2 is added, so even a weak launch rises: powerY 0.5 gives 0.5 × 1.8
				// × 0.5 + 1.2 = 1.65.
				if (DoUnitJump(powerY * JUMP_POWER * 0.5f + 1.2f)) {
					DoWalk(powerX * 1.3f);
				}
				ChangePic(PIC_IDX_ATK_TR);
				break;

			case SlingDirectionId.ID.RIGHT:
				// In the air, side attacks reuse the bottom-right pose and impulse. On the ground
				// the side attack is a 2× dash with its own sound.
				if (IsJumping()) {
					ChangePic(PIC_IDX_ATK_BR);
					DoWalk(powerX * 1.6f);
					DoJump(powerY * JUMP_POWER * 0.5f);
				} else {
					DoWalk(powerX * 2f);
					ChangePic(PIC_IDX_ATK_R);
					sound = SoundId.ID.SE_NYAN;
				}
				break;

			case SlingDirectionId.ID.BOTTOM_RIGHT:
				if (IsJumping()) {
					ChangePic(PIC_IDX_ATK_BR);
					DoWalk(powerX * 1.6f);
					DoJump(powerY * JUMP_POWER * 0.5f);
				} else {
					ChangePic(PIC_IDX_ATK_BR);
					DoWalk(powerX * JUMP_POWER);
					// The sign of powerY is reversed and 0.2 is added: powerY 0.5 gives -0.72 +
					// 0.2 = -0.52.
					DoJump(powerY * JUMP_POWER * (-0.8f) + 0.2f);
				}
				break;

			case SlingDirectionId.ID.BOTTOM:
				if (IsJumping()) {
					ChangePic(PIC_IDX_ATK_B);
					DoWalk(powerX * 1.0f);
					// The airborne drop uses a fixed factor of 1.5 instead of JUMP_POWER. On the
					// ground the sign is reversed and scaled by 1.2 × JUMP_POWER.
					DoJump(powerY * 1.5f);
				} else {
					ChangePic(PIC_IDX_ATK_B);
					DoWalk(powerX * 1.0f);
					DoJump(powerY * JUMP_POWER * (-1.2f));

					sound = SoundId.ID.SE_MOVE_SLASH_S;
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
		// The pose is checked after base.SubLanding, so the switch applies to whatever pose
		// remains after the base handling.
		base.SubLanding(jumpMoveY);

		// 子どもはアレ
		if (GetPicIndex() == PIC_IDX_ATK_BR) {
			ChangePic(PIC_IDX_ATK_R);
		}
	}

	/// <summary>
	/// 溜め状態か別技状態なら1.0異のスライド摩擦を返す.
	/// </summary>
	/// <returns>スライド摩擦</returns>
	protected override float SubGetLandFriction() {
		// The charging check comes first. T and B stop at 20, TR and BR at 6, and R slides at 2.
		if (IsCharging()) {
			return CHARGING_LAND_FRICTION;
		}
		switch (GetPicIndex()) {
			case PIC_IDX_ATK_T:
				return 20f;
			case PIC_IDX_ATK_TR:
				return 6f;
			case PIC_IDX_ATK_R:
				return 2f;
			case PIC_IDX_ATK_BR:
				return 6f;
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
			// Tests exact float equality of the two Y positions. In 60% of matching turns the cat
			// faces the enemy and charges at -45 or -135.
			if (GetPosY() == enemy.GetPosY() && RandomManager.Instance.GetRand() < 0.6f) {
				SetLeftFlg(enemy.GetPosX() < GetPosX());
				ChargeStart(RandomManager.Instance.GetFloatRand(0.1f, 0.3f), (IsLeft() ? -135f : -45f));
			} else {
				float deg = GetEnemyPosDeg(enemy);
				// Otherwise, with 50% chance, the enemy angle is nudged by up to 60 away from the
				// sides, or a negative angle is randomised half the time.
				if (RandomManager.Instance.GetRand() < 0.5f) {
					if (180 >= deg && deg > 120) {
						deg -= 60 * RandomManager.Instance.GetRand();
					} else if (0 <= deg && deg < 60) {
						deg += 60 * RandomManager.Instance.GetRand();
					} else if (deg < 0 && RandomManager.Instance.GetRand() < 0.5f) {
						deg = RandomManager.Instance.GetFloatRand(-180, 180);
					}
				}
				ChargeStart(RandomManager.Instance.GetFloatRand(0.1f, 0.3f), deg);
			}
		}
		// Set on every call, whether or not a charge starts.
		SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.7f));
	}
}
