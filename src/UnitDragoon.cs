/*
 * Defines the Dragoon unit: SubDoAttack sets motion and one of five attack poses from the sling
 * direction and plays a slash sound whose size depends on direction and whether the unit is
 * airborne. Body power and land friction depend on the current pose. SubDoCpuAction nudges the
 * enemy angle by random amounts and scales both charge time and wait time down while jumping.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnitDragoon : BaseUnit {

  //--------------------------------
  // 定数.

  // 大砲ジャンプパワー.
  private const float JUMP_POWER = 1.75f;

  // 画像切替連番関係.
  private const int PIC_IDX_ATK_T = 10;
  private const int PIC_IDX_ATK_TR = 11;
  private const int PIC_IDX_ATK_R = 12;
  private const int PIC_IDX_ATK_BR = 13;
  private const int PIC_IDX_ATK_B = 14;


  //--------------------------------
  // private.

  protected override void SubInitUnit() {
  }

  protected override UnitId.ID SubGetUnitId() {
    return UnitId.ID.DRAGOON;
  }

  protected override void SubUnitUpdate (float deltaTime) {
  }

  protected override int SubGetNowBodyPower () {
    switch (GetPicIndex()) {
    case POSE_IDX_DAMAGE: // ダウン中.
      return 0;
    // The downward pose deals 1.8x attack power only while vertical speed is negative (power 10 →
    // 18); otherwise it deals normal power.
    case PIC_IDX_ATK_B:
      if (GetJumpMoveY() < 0.0f) {
        return (int)(GetParam().mAttackPower * 1.8f);
      }
      return GetParam().mAttackPower;
    default:
      return GetParam().mAttackPower;
    }
  }

  protected override EffectId.ID SubGetNowAttackEffect() {
    return EffectId.ID.SLASH;
  }

  protected override SoundId.ID SubGetNowAttackSound () {
    return SoundId.ID.SE_SLASH;
  }

  protected override void SubDoAttack (SlingDirectionId.ID dir, float powerX, float powerY) {
    SetLeftFlg(powerX < 0.0f);

    // Defaults to the small slash sound; the airborne BR and B attacks change it to medium and the
    // grounded B attack to large, and it is played once after the switch.
    SoundId.ID seId = SoundId.ID.SE_MOVE_SLASH_S;
    switch (dir) {
    case SlingDirectionId.ID.TOP:
      if (DoUnitJump (powerY * JUMP_POWER)) {
        DoWalk (powerX * 0.5f);
      }
      ChangePic(PIC_IDX_ATK_T);
      break;
    case SlingDirectionId.ID.TOP_RIGHT:
      if (DoUnitJump (powerY * JUMP_POWER * 1.2f)) {
        DoWalk (powerX * 1.2f);
      }
      ChangePic(PIC_IDX_ATK_TR);
      break;
    case SlingDirectionId.ID.RIGHT:
      DoWalk(powerX * 1.6f);
      ChangePic(PIC_IDX_ATK_R);
      break;
    case SlingDirectionId.ID.BOTTOM_RIGHT:
      if (IsJumping()) {
        ChangePic (PIC_IDX_ATK_BR);
        DoWalk(powerX * 2.5f);
        DoJump(powerY * 1.5f);
        seId = SoundId.ID.SE_MOVE_SLASH_M;
      }
      else {
        DoWalk (powerX * 1.6f);
        // The grounded BR jump is powerY*-0.8 plus 0.6.
        DoJump ((powerY * -0.8f) + 0.6f);
        ChangePic(PIC_IDX_ATK_BR);
      }
      break;
    case SlingDirectionId.ID.BOTTOM:
      if (IsJumping()) {
        ChangePic(PIC_IDX_ATK_B);
        // The horizontal walk is set to zero so the downward strike drops straight.
        DoWalk(0.0f);
        DoJump(powerY * 2.5f);
        seId = SoundId.ID.SE_MOVE_SLASH_M;
      }
      else {
        DoJump (powerY * JUMP_POWER * -1.25f);
        DoWalk (0.0f);
        ChangePic(PIC_IDX_ATK_B);
        seId = SoundId.ID.SE_MOVE_SLASH_L;
      }
      break;
    }
    AudioManager.Instance.PlayOneShotSe(seId);
  }

  /// <summary>
  /// TR and BR stop hard at 20, the sideways attack slides at 6, and everything else uses
  /// CHARGING_LAND_FRICTION.
  /// </summary>
  protected override float SubGetLandFriction () {
    if ( IsCharging() ) {
      return CHARGING_LAND_FRICTION;
    }

    switch (GetPicIndex()) {
    case PIC_IDX_ATK_TR:
      return 20.0f;
    case PIC_IDX_ATK_R:
      return 6.0f;
    case PIC_IDX_ATK_BR:
      return 20.0f;
    default:
      return CHARGING_LAND_FRICTION;
    }
  }

  protected override void SubDoCpuAction (BaseUnit enemy) {
    // The 0.7 factor scales both the charge time and the wait, e.g. charge time 0.1..0.4 becomes
    // 0.07..0.28 in the air.
    float wait = IsJumping() ? 0.7f : 1f;
    if (IsAbleNextCpuCharge()) {
      float deg = GetEnemyPosDeg (enemy);
      float rate = RandomManager.Instance.GetRand ();
      // 30%: angles above 90 drop and angles 0..90 rise, by up to 30; 50%: angles below -90 or
      // above 170 rise and angles in -90..10 drop, by up to 30; the remaining 20% keeps the raw
      // angle.
      if (rate < 0.3f) {
        if (deg > 90.0f) {
          deg -= 30.0f * RandomManager.Instance.GetRand ();
        }
        else if (deg < 90.0f && deg >= 0f) {
          deg += 30.0f * RandomManager.Instance.GetRand ();
        }
      }
      else if (rate < 0.8f) {
        if (deg < -90.0f || deg > 170.0f) {
          deg += 30.0f * RandomManager.Instance.GetRand ();
        }
        else if (deg > -90.0f && deg < 10.0f) {
          deg -= 30.0f * RandomManager.Instance.GetRand ();
        }
      }
      ChargeStart(RandomManager.Instance.GetFloatRand (0.10f, 0.4f) * wait, deg, 1f);
    }
    SetCpuWaitTime (RandomManager.Instance.GetFloatRand (0.3f, 1.2f) * wait);
  }
}
