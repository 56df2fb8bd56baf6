/*
 * Drives a crab unit on top of BaseUnit. SubDoAttack turns a sling direction and power into walk
 * and jump impulses, a pose index and a sound. The other overrides read that pose index back to
 * choose damage, hit effect, sound, landing friction and bounce. A strong upward launch from the
 * ground sets mChokinFlg, which SubUnitUpdate consumes near the top of the jump to switch once to
 * a pose with doubled power. A top-right launch fires a ball from a lazily built pool of two aqua
 * balls; this unit advances them every update and disables them on death.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 戦闘蟹.
/// </summary>
public class UnitBattlecrab : BaseUnit {
	private const float JUMP_POWER = 1.7f;
	private const int PIC_IDX_ATK_T1 = 10;
	private const int PIC_IDX_ATK_T2 = 11;
	private const int PIC_IDX_ATK_TR = 12;
	private const int PIC_IDX_ATK_R = 13;
	private const int PIC_IDX_ATK_BR = 14;
	private const int PIC_IDX_ATK_B = 15;
	/// <summary>
	/// Pool size. While both balls are enabled, GetAquaBall returns null and a further shot is
	/// skipped.
	/// </summary>
	private const int MAX_AQUA_NUM = 2;

	public GameObject PREFAB_AQUA_BALL;
	/// <summary>
	/// Stays null until the first top-right attack builds the pool in GetAquaBall, which is why the
	/// update and death handlers check for null first.
	/// </summary>
	private List<BulletAquaBall> mAquaList;
	/// <summary>
	/// Set by a strong grounded TOP attack and cleared at the one-time switch to PIC_IDX_ATK_T2, so
	/// a single jump gains the boosted pose at most once.
	/// </summary>
	private bool mChokinFlg;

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
		return UnitId.ID.BATTLECRAB;
	}

	/// <summary>
	/// 重力の大きさを割合で取得.
	/// </summary>
	/// <returns>重力の割合</returns>
	protected override float SubGetGravityRatio() {
		return 1.2f;
	}

	/// <summary>
	/// ユニット更新時の通過地点.
	/// </summary>
	/// <param name="deltaTime">経過時間</param>
	protected override void SubUnitUpdate(float deltaTime) {
		// The balls do not update themselves. Each pooled ball's UpdateObj runs once per unit
		// update, whether or not it is in flight.
		if (mAquaList != null) {
			foreach (BulletAquaBall aqua in mAquaList) {
				aqua.UpdateObj(deltaTime);
			}
		}

		switch (GetPicIndex()) {
			case PIC_IDX_ATK_T1:
				// Fires once vertical speed falls to 0.4 or below while still in T1. Clearing the
				// flag stops a repeat within the same jump.
				if (mChokinFlg && GetJumpMoveY() <= 0.4f) {
					ChangePic(PIC_IDX_ATK_T2);
					mChokinFlg = false;
					AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_GAIN);
				}
				break;
			case PIC_IDX_ATK_T2:
				// Once the crab is falling at -0.4 or faster, the pose returns to T1, which drops
				// the doubled power from SubGetNowBodyPower.
				if (GetJumpMoveY() <= -0.4f) {
					ChangePic(PIC_IDX_ATK_T1);
				}
				break;
		}
	}

	/// <summary>
	/// 現在の波紋の強さを取得.
	/// </summary>
	/// <returns>現在の波紋の強さ</returns>
	protected override int SubGetNowBodyPower() {
		// With mAttackPower of 10, BR gives (int)7.5 = 7, T1 gives 5 and T2 gives 20. Other attack
		// poses give 10 and the standing pose gives 0.
		switch (GetPicIndex()) {
			case POSE_IDX_STAND:
				return 0;
			case PIC_IDX_ATK_BR:
				return (int)(GetParam().mAttackPower * 0.75f);
			case PIC_IDX_ATK_T1:
				return GetParam().mAttackPower / 2;
			case PIC_IDX_ATK_T2:
				return GetParam().mAttackPower * 2;
			default:
				return GetParam().mAttackPower;
		}
	}

	/// <summary>
	/// 現在の攻撃エフェクトを取得.
	/// </summary>
	/// <returns>現在の攻撃で使用されるエフェクトのID</returns>
	protected override EffectId.ID SubGetNowAttackEffect() {
		switch (GetPicIndex()) {
			case PIC_IDX_ATK_TR:
			case PIC_IDX_ATK_B:
				return EffectId.ID.PUNCH;
			default:
				return EffectId.ID.SLASH;
		}
	}

	/// <summary>
	/// 現在の攻撃サウンドを取得.
	/// </summary>
	/// <returns>現在の攻撃で使用されるサウンドのID</returns>
	protected override SoundId.ID SubGetNowAttackSound() {
		switch (GetPicIndex()) {
			case PIC_IDX_ATK_TR:
			case PIC_IDX_ATK_B:
				return SoundId.ID.SE_BLOW;
			default:
				return SoundId.ID.SE_SLASH;
		}
	}

	/// <summary>
	/// 死亡時の処理.
	/// </summary>
	protected override void SubDoDeathAction() {
		if (mAquaList != null) {
			foreach (BulletAquaBall aqua in mAquaList) {
				aqua.SetObjEnable(false);
			}
		}
	}

	/// <summary>
	/// 飛ばした方向と溜め具合で、各種処理を行う.
	/// </summary>
	/// <param name="dir">飛ばした方向</param>
	/// <param name="powerX">x軸の強さ</param>
	/// <param name="powerY">y軸の強さ</param>
	protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY) {
		// Facing follows the sign of powerX, so a powerX of zero faces right.
		SetLeftFlg(powerX < 0);

		switch (dir) {
			case SlingDirectionId.ID.TOP:
				// Evaluated before DoUnitJump so that IsJumping reflects the state at launch. On
				// the ground, powerY 0.6 sets the flag and 0.4 does not.
				mChokinFlg = (powerY > 0.5f && !IsJumping());
				DoUnitJump(powerY * JUMP_POWER);
				DoWalk(powerX * 0.5f);
				ChangePic(PIC_IDX_ATK_T1);
				AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
				break;

			case SlingDirectionId.ID.TOP_RIGHT:
				// The ball starts 0.1 ahead of the crab on its facing side and 0.07 up. Without a
				// free ball the crab still moves and changes pose.
				if (IsAbleShootAquaBall()) {
					ShootAquaBall(GetPosX() + (IsLeft() ? -0.1f : 0.1f), GetPosY() + 0.07f, powerX * 0.3f, powerY * 0.5f);
				}
				DoWalk(powerX * 0.2f);
				DoJump(powerY * JUMP_POWER * 0.4f);
				ChangePic(PIC_IDX_ATK_TR);
				break;

			case SlingDirectionId.ID.RIGHT:
				// Ground dashes are stronger: powerX 1 walks 2.2 on the ground but only 1.5 in the
				// air.
				DoWalk(powerX * (IsJumping() ? 1.5f : 2.2f));
				ChangePic(PIC_IDX_ATK_R);
				AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
				break;

			case SlingDirectionId.ID.BOTTOM_RIGHT:
				DoWalk(powerX * 1.2f);
				DoJump(powerY);
				ChangePic(PIC_IDX_ATK_BR);
				AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_L);
				break;

			case SlingDirectionId.ID.BOTTOM:
				ChangePic(PIC_IDX_ATK_B);
				DoWalk(0);
				// In the air the jump keeps the sign of powerY. On the ground it is reversed and
				// halved, so powerY 0.5 gives 0.5 × 1.7 × -0.5 = -0.425.
				if (IsJumping()) {
					DoJump(powerY * JUMP_POWER);
				} else {
					DoJump(powerY * JUMP_POWER * (-0.5f));
				}
				break;
		}
	}

	/// <summary>
	/// 着地時の挙動.
	/// </summary>
	/// <param name="jumpMoveY">着地前のjumpMoveY</param>
	protected override void SubLanding(float jumpMoveY) {
		// 着地後に跳ね返る、子ども用
		int idx = -1;
		// The pose is recorded before base.SubLanding runs so that ChangePic can restore it on a
		// bounce. For any other pose idx stays -1 and fails the idx > 0 test.
		switch (GetPicIndex()) {
			case PIC_IDX_ATK_T1:
			case PIC_IDX_ATK_R:
			case PIC_IDX_ATK_BR:
			case PIC_IDX_ATK_B:
				idx = GetPicIndex();
				break;
		}

		base.SubLanding(jumpMoveY);

		// 跳ね返らせる
		if (idx > 0 && jumpMoveY < -1.5f) {
			// Only landings harder than -1.5 bounce. A landing at -2.0 halves horizontal speed,
			// jumps back up at 0.8 and restores the recorded pose.
			DoWalk(GetWalkMoveX() * 0.5f);
			DoJump(jumpMoveY * (-0.4f));
			ChangePic(idx);

			// サウンド再生
			if (idx == PIC_IDX_ATK_B) {
				AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_WHACK);
			}
		}
	}

	/// <summary>
	/// 溜め状態か別技状態なら1.0異のスライド摩擦を返す.
	/// </summary>
	/// <returns>スライド摩擦</returns>
	protected override float SubGetLandFriction() {
		// The charging check comes before the pose check. R slides with 4.0 and BR with 1.0; every
		// other pose gets CHARGING_LAND_FRICTION.
		if (IsCharging()) {
			return CHARGING_LAND_FRICTION;
		}
		switch (GetPicIndex()) {
			case PIC_IDX_ATK_R:
				return 4.0f;
			case PIC_IDX_ATK_BR:
				return 1.0f;
		}
		return CHARGING_LAND_FRICTION;
	}

	/// <summary>
	/// CPUの攻撃.
	/// </summary>
	/// <param name="enemy">敵ユニットクラス</param>
	protected override void SubDoCpuAction(BaseUnit enemy) {
		// While rising in T1 there is a 30% chance to hold off charging this turn; the wait time
		// below is still set.
		bool chouhatsuFlg = (GetPicIndex() == PIC_IDX_ATK_T1 && GetJumpMoveY() > 0 && RandomManager.Instance.GetRand() < 0.3f);
		if (IsAbleNextCpuCharge() && !chouhatsuFlg) {
			float deg = GetEnemyPosDeg(enemy);
			// Each GetRand call is a fresh draw. The fixed angle 90 is chosen 20% of the time, and
			// the adjustment branch 0.8 × 0.6 = 48% of the time.
			if (RandomManager.Instance.GetRand() < 0.2f) {
				deg = 90;
			} else if (RandomManager.Instance.GetRand() < 0.6f) {
				// An enemy angle of 150 drops by up to 60 toward 90, and an angle of 30 rises by
				// up to 60. Half the time, a negative angle is replaced with any angle in
				// -180..180.
				if (180 >= deg && deg > 120) {
					deg -= 60 * RandomManager.Instance.GetRand();
				} else if (0 <= deg && deg < 60) {
					deg += 60 * RandomManager.Instance.GetRand();
				} else if (deg < 0 && RandomManager.Instance.GetRand() < 0.5f) {
					deg = RandomManager.Instance.GetFloatRand(-180, 180);
				}
			}
			ChargeStart(RandomManager.Instance.GetFloatRand(0.25f, 0.35f), deg);
		}
		// Set on every call, including calls where no charge starts.
		SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.35f, 0.6f));
	}

	/// <summary>
	/// アクアボールを打ち出せるかどうかを返す.
	/// </summary>
	/// <returns>アクアボールを打ち出せるかどうか</returns>
	private bool IsAbleShootAquaBall() {
		// nullだったら打ち出せない
		return (GetAquaBall() != null);
	}

	/// <summary>
	/// アクアボールを打ち出す.
	/// </summary>
	/// <param name="posX">アクアボールのx座標</param>
	/// <param name="posY">アクアボールのY座標</param>
	/// <param name="powerX">x軸の強さ</param>
	/// <param name="powerY">y軸の強さ</param>
	/// <returns>打ち出せるかどうか</returns>
	private bool ShootAquaBall(float posX, float posY, float powerX, float powerY) {
		// The throw sound plays only when a free ball is found; otherwise the method returns false
		// without a sound.
		BulletAquaBall aqua = GetAquaBall();
		if (aqua != null) {
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_THROW_LIGHT);
			aqua.Shoot(this, posX, posY, powerX, powerY);
			return true;
		}
		return false;
	}

	/// <summary>
	/// アクアボールのクラスを取得.
	/// </summary>
	/// <returns>アクアボールのクラス</returns>
	private BulletAquaBall GetAquaBall() {
		// アクアボールリスト初期化
		if (mAquaList == null) {
			// Each ball is instantiated as a child of this unit at local XY 0,0 and then disabled,
			// so every pooled ball starts out free.
			mAquaList = new List<BulletAquaBall>();

			// 初期化時用のイテレーション
			for (int i = 0; i < MAX_AQUA_NUM; i++) {
				GameObject obj = Instantiate(PREFAB_AQUA_BALL, Vector3.zero, Quaternion.identity);
				obj.transform.SetParent(transform);
				MyGameobjectUtil.SetLocalPositionXY(obj, 0, 0);

				BulletAquaBall ball = obj.GetComponent<BulletAquaBall>();
				ball.SetObjEnable(false);
				mAquaList.Add(ball);
			}
		}

		// 使われていないのを返す
		foreach (BulletAquaBall ball in mAquaList) {
			// Returns the first disabled ball in list order; an enabled ball counts as in flight.
			if (!ball.IsObjEnable()) {
				return ball;
			}
		}
		return null;
	}
}
