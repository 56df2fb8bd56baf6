/*
 * Defines the Death unit's behaviour through the BaseUnit hooks. SubDoAttack turns a sling
 * direction and power into motion through DoWalk/DoJump/DoUnitJump and sets a starting attack
 * pose. SubUnitUpdate then advances that pose every frame, using the current jump or walk speed
 * and the mSlashTime timer. Body power and land friction are chosen from the current pose, so the
 * pose index is the state these hooks share. SubDoCpuAction picks a charge angle and power from
 * the enemy's position and calls ChargeStart.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnitDeath : BaseUnit {

  //--------------------------------
  // 定数.

  // 大砲ジャンプパワー.
  private const float JUMP_POWER = 0.8f;

  // 回転スイングアニメ切替間隔.
  private const float ROLLING_INTERVAL = 0.045f;

  // 連続攻撃切替間隔.
  private const float SLASH_INTERVAL = 0.1f;

  // 画像切替連番関係.
  private const int PIC_IDX_ATK_T1 = 10;
  private const int PIC_IDX_ATK_T2 = 11;
  private const int PIC_IDX_ATK_T3 = 12;
  private const int PIC_IDX_ATK_TR = 13;
  private const int PIC_IDX_ATK_R1 = 14;
  private const int PIC_IDX_ATK_R2 = 15;
  private const int PIC_IDX_ATK_R3 = 16;
  private const int PIC_IDX_ATK_BR1 = 17;
  private const int PIC_IDX_ATK_BR2 = 18;
  private const int PIC_IDX_ATK_BR3 = 19;
  private const int PIC_IDX_ATK_BR4 = 20;
  private const int PIC_IDX_ATK_B1 = 21;
  private const int PIC_IDX_ATK_B2 = 22;
  private const int PIC_IDX_ATK_B3 = 23;

  //--------------------------------
  // メンバ変数.

  // 連続切り時間.
  private float mSlashTime;

  // ローリング切替カウント.
  private float mRollingCount = ROLLING_INTERVAL;


  //--------------------------------
  // private.

  protected override void SubInitUnit() {
  }

  protected override UnitId.ID SubGetUnitId() {
    return UnitId.ID.DEATH;
  }

  protected override float SubGetGravityRatio () {
    return 0.7f;
  }

  protected override void SubUnitUpdate (float deltaTime) {
    int picIdx = GetPicIndex();

    // Cycles BR1→BR2→BR3→BR4→BR1 once per ROLLING_INTERVAL, e.g. with deltaTime 0.016 the count
    // goes 0.045, 0.029, 0.013, -0.003 and switches on the third frame; the early return keeps the
    // switch below from running on rolling poses.
    if (PIC_IDX_ATK_BR1 <= picIdx && picIdx <= PIC_IDX_ATK_BR4) {
      mRollingCount -= deltaTime;
      if (mRollingCount <= 0.0f) {
        mRollingCount = ROLLING_INTERVAL;
        // The range check above keeps no within 0..3, so the final else only handles BR4.
        int no = picIdx - PIC_IDX_ATK_BR1;
        if (no == 0) {
          ChangePic(PIC_IDX_ATK_BR2);
        }
        else if (no == 1) {
          ChangePic(PIC_IDX_ATK_BR3);
        }
        else if (no == 2) {
          ChangePic(PIC_IDX_ATK_BR4);
        }
        else {
          ChangePic(PIC_IDX_ATK_BR1);
        }
      }
      return;
    }

    switch (picIdx) {
    case PIC_IDX_ATK_T1:
      // T1 holds until vertical speed drops below 0.6, then T2 lasts SLASH_INTERVAL before T3; TR,
      // T3, R3 and B3 have no case and stay until something else changes the pose.
      if (GetJumpMoveY() < 0.6f) {
        ChangePic(PIC_IDX_ATK_T2);
        mSlashTime = SLASH_INTERVAL;
      }
      break;
    case PIC_IDX_ATK_T2:
      mSlashTime -= deltaTime;
      if (mSlashTime <= 0.0f) {
        ChangePic(PIC_IDX_ATK_T3);
      }
      break;
    case PIC_IDX_ATK_R1:
      // The dash slash moves to R2 once horizontal speed falls below 0.8, then to R3 below 0.4.
      if (Mathf.Abs(GetWalkMoveX()) < 0.8f) {
        ChangePic(PIC_IDX_ATK_R2);
      }
      break;
    case PIC_IDX_ATK_R2:
      if (Mathf.Abs(GetWalkMoveX()) < 0.4f) {
        ChangePic(PIC_IDX_ATK_R3);
      }
      break;
    case PIC_IDX_ATK_B1:
      // Same two-step slash as the top attack, but with a lower speed threshold of 0.4.
      if (GetJumpMoveY() < 0.4f) {
        ChangePic(PIC_IDX_ATK_B2);
        mSlashTime = SLASH_INTERVAL;
      }
      break;
    case PIC_IDX_ATK_B2:
      mSlashTime -= deltaTime;
      if (mSlashTime <= 0.0f) {
        ChangePic(PIC_IDX_ATK_B3);
      }
      break;
    }
  }

  /// <summary>
  /// R2 gives 1.5x attack power truncated to int (power 7 → 10.5 → 10) and R3 gives 2x; the damage
  /// pose deals nothing.
  /// </summary>
  protected override int SubGetNowBodyPower () {
    switch (GetPicIndex()) {
    case POSE_IDX_DAMAGE: // ダウン中.
      return 0;
    case PIC_IDX_ATK_R2:
      return (int)(GetParam().mAttackPower * 1.5f);
    case PIC_IDX_ATK_R3:
      return GetParam().mAttackPower * 2;
    default:
      return GetParam().mAttackPower;
    }
  }

  protected override EffectId.ID SubGetNowAttackEffect () {
    return EffectId.ID.SLASH;
  }

  protected override SoundId.ID SubGetNowAttackSound () {
    return SoundId.ID.SE_SLASH;
  }

  protected override void SubDoAttack (SlingDirectionId.ID dir, float powerX, float powerY) {
    // Facing only changes when the horizontal power magnitude exceeds 0.3, so near-vertical flicks
    // keep the current facing.
    if (Mathf.Abs(powerX) > 0.3f) {
      SetLeftFlg(powerX < 0.0f);
    }

    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SWING);

    switch (dir) {
    case SlingDirectionId.ID.TOP:
      // Jump power is half the scaled Y plus 0.6 (powerY 1 → 0.8*0.5+0.6 = 1.0); the walk is
      // applied only when DoUnitJump returns true, while the pose is set either way.
      if (DoUnitJump (powerY * JUMP_POWER * 0.5f + 0.6f)) {
        DoWalk (powerX * 0.5f);
      }
      ChangePic(PIC_IDX_ATK_T1);
      break;
    case SlingDirectionId.ID.TOP_RIGHT:
      if (DoUnitJump (powerY * JUMP_POWER * 2.2f)) {
        DoWalk (powerX * 1.2f);
      }
      ChangePic(PIC_IDX_ATK_TR);
      break;
    case SlingDirectionId.ID.RIGHT:
      // The horizontal dash is stronger on the ground (3.5x) than in the air (2.0x).
      DoWalk(powerX * (IsJumping() ? 2.0f : 3.5f));
      ChangePic(PIC_IDX_ATK_R1);
      break;
    case SlingDirectionId.ID.BOTTOM_RIGHT:
      // In the air this skips straight to R2 and its 1.5x body power; on the ground it applies
      // DoJump with powerY times -1.2 and starts the rolling BR1..BR4 cycle.
      if (IsJumping()) {
        ChangePic(PIC_IDX_ATK_R2);
        DoWalk(powerX * 1.4f);
        DoJump(powerY * 1.2f);
      }
      else {
        DoJump(powerY * JUMP_POWER * -1.5f);
        DoWalk(powerX * 1.2f);
        ChangePic(PIC_IDX_ATK_BR1);
      }
      break;
    case SlingDirectionId.ID.BOTTOM:
      // DoUnitJump's result is ignored here, so the walk is always applied; jump power is
      // powerY*-0.4+0.4.
      DoUnitJump (powerY * JUMP_POWER * -0.5f + 0.4f);
      DoWalk (powerX * 0.5f);
      ChangePic(PIC_IDX_ATK_B1);
      break;
    }
  }

  /// <summary>
  /// TR and the rolling poses use 20 and the dash poses 8, so the dash slides farther; charging and
  /// every other pose use twice CHARGING_LAND_FRICTION.
  /// </summary>
  protected override float SubGetLandFriction () {
    if ( IsCharging() ) {
      return (CHARGING_LAND_FRICTION * 2.0f);
    }

    switch (GetPicIndex()) {
    case PIC_IDX_ATK_TR:
      return 20.0f;
    case PIC_IDX_ATK_R1:
    case PIC_IDX_ATK_R2:
    case PIC_IDX_ATK_R3:
      return 8.0f;
    case PIC_IDX_ATK_BR1:
    case PIC_IDX_ATK_BR2:
    case PIC_IDX_ATK_BR3:
    case PIC_IDX_ATK_BR4:
      return 20.0f;
    default:
      return (CHARGING_LAND_FRICTION * 2.0f);
    }
  }

  protected override void SubDoCpuAction (BaseUnit enemy) {
    if (IsAbleNextCpuCharge()) {
      float deg = GetEnemyPosDeg (enemy);
      float power = RandomManager.Instance.GetFloatRand (0.6f, 1.0f);

      // 敵と同じ高さの場合だけ突進しやすくしてみる、その時は必ず当たる向きで突っ込む.
      if (enemy.GetPosY() == GetPosY() && RandomManager.Instance.GetRand() < 0.6f) {
        float d = GetEnemyDistance(enemy);
        if (Mathf.Abs(d) < 0.2f) {
          deg = -90.0f + 5.0f * (enemy.GetPosX() < GetPosX() ? 1 : -1);
          power = 1.0f;
        }
        else {
          power = 0.2f + d;
        }
      }
      else if (RandomManager.Instance.GetRand() < 0.6f) {
        // ジャンプボタンがない状態はジャンプ方向から遠ざける.
        if (!IsAbleUnitJump() && -110.0f < deg && deg < -70.0f) {
          // When no jump is available and the angle lies between -110 and -70, it is replaced by 0
          // or 180 depending on which side of x = 0 the unit is.
          deg = GetPosX() < 0 ? 0.0f : 180.0f;
        }
        else if (180.0f >= deg && deg > 120.0f) {
          // Angles in 120..180 are pulled down and angles in 0..60 pushed up, each by a random
          // amount of up to 60; other negative angles become fully random half the time.
          deg -= 60.0f * RandomManager.Instance.GetRand();
        }
        else if (0.0f <= deg && deg < 60.0f) {
          deg += 60.0f * RandomManager.Instance.GetRand();
        }
        else if (deg < 0.0f && RandomManager.Instance.GetRand() < 0.5f) {
          deg = RandomManager.Instance.GetFloatRand (-180.0f, 180.0f);
        }
      }
      ChargeStart(RandomManager.Instance.GetFloatRand (0.1f, 0.2f), deg, power);
    }
    // The wait is set on every call, even when no charge was started.
    SetCpuWaitTime (RandomManager.Instance.GetFloatRand (0.4f, 0.6f));
  }
}
