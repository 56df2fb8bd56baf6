/*
 * Defines the Doll unit, which deals no body damage and returns the ZERO effect and sound.
 * SubDoAttack sets motion and an attack pose from the sling direction. The RJ pose switches
 * gravity off, so an airborne sideways attack glides. SubDoCpuAction picks a behaviour stage from
 * the life ratio: above 0.85 it starts no charge, then stages follow for back-and-forth moves,
 * gliding, drops, and finally random charges.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnitDoll : BaseUnit {

  //--------------------------------
  // 定数.

  // 大砲ジャンプパワー.
  private const float JUMP_POWER = 1.4f;

  // 画像切替連番関係.
  private const int PIC_IDX_ATK_T  = 10;
  private const int PIC_IDX_ATK_TR = 11;
  private const int PIC_IDX_ATK_RL = 12;
  private const int PIC_IDX_ATK_RJ = 13;


  //--------------------------------
  // private.

  protected override void SubInitUnit() {
  }

  protected override UnitId.ID SubGetUnitId() {
    return UnitId.ID.DOLL;
  }

  protected override void SubUnitUpdate (float deltaTime) {
  }

  /// <summary>
  /// RJ turns gravity off, so after DoJump(0) in the airborne RIGHT attack the unit moves level
  /// until the pose changes.
  /// </summary>
  protected override float SubGetGravityRatio () {
    switch (GetPicIndex()) {
    case PIC_IDX_ATK_RJ:
      return 0.0f;
    default:
      return 0.6f;
    }
  }

  protected override int SubGetNowBodyPower () {
    return 0;
  }

  protected override EffectId.ID SubGetNowAttackEffect() {
    return EffectId.ID.ZERO;
  }

  protected override SoundId.ID SubGetNowAttackSound () {
    return SoundId.ID.SE_ZERO;
  }

  protected override void SubDoAttack (SlingDirectionId.ID dir, float powerX, float powerY) {
    // Facing always follows the sign of powerX; zero power gives SetLeftFlg(false).
    SetLeftFlg(powerX < 0.0f);

    switch (dir) {
    case SlingDirectionId.ID.TOP:
      if (DoUnitJump (powerY * JUMP_POWER)) {
        DoWalk (powerX * 0.5f);
      }
      ChangePic(PIC_IDX_ATK_T);
      break;
    case SlingDirectionId.ID.TOP_RIGHT:
      if (DoUnitJump (powerY * JUMP_POWER * 1.0f)) {
        DoWalk (powerX * 1.0f);
      }
      ChangePic(PIC_IDX_ATK_TR);
      break;
    case SlingDirectionId.ID.RIGHT:
      // In the air, vertical motion is zeroed and the gravity-free RJ pose starts; on the ground
      // it is a faster walk in the RL pose.
      if (IsJumping()) {
        DoWalk(powerX * 1.0f);
        DoJump(0.0f);
        ChangePic(PIC_IDX_ATK_RJ);
      }
      else {
        DoWalk(powerX * 1.5f);
        ChangePic(PIC_IDX_ATK_RL);
      }
      break;
    case SlingDirectionId.ID.BOTTOM_RIGHT:
    // Both downward directions share one move: 1.2x walk, powerY*0.7 jump and the RL pose.
    case SlingDirectionId.ID.BOTTOM:
      DoWalk (powerX * 1.2f);
      DoJump (powerY * JUMP_POWER * 0.5f);
      ChangePic(PIC_IDX_ATK_RL);
      break;
    }
  }

  /// <summary>
  /// A fixed 3.0 friction unless charging.
  /// </summary>
  protected override float SubGetLandFriction () {
    if ( IsCharging() ) {
      return CHARGING_LAND_FRICTION;
    }
    return 3.0f;
  }

  protected override void SubDoCpuAction (BaseUnit enemy) {
    // The default 0.8 is also used when no charge can start and in the above-0.85 stage, where
    // nothing is done.
    float waitRatio = 0.8f;
    if (IsAbleNextCpuCharge()) {

      // ヘルス割合で挙動を変更.
      float lifeRatio = GetLifeRatio();
      if (lifeRatio > 0.85f) {
        // 特になし
      }
      else if (lifeRatio > 0.7f) {
        // 前後移動でぬるー!
        SetLeftFlg (enemy.GetPosX() > 0.0f);
        if (IsJumping()) {
          ChargeStart(0.3f, IsLeft() ? -135.0f : -45.0f, 1f);
        }
        else {
          ChargeStart(0.3f, (IsLeft() ? 175.0f : 5.0f) + RandomManager.Instance.GetFloatRand (0f, 40f) * (IsLeft() ? -1 : 1), 1f);
        }
        waitRatio = 0.4f;
      }
      else if (lifeRatio > 0.55f) {
        // 移動でうねうね.
        if (IsJumping()) {
          // While gliding in RJ it only re-aims when its facing disagrees with the enemy's side
          // and the distance exceeds 0.5, using a weak 0.1 horizontal charge.
          if (GetPicIndex() == PIC_IDX_ATK_RJ) {
            bool flg = (GetPosX() > enemy.GetPosX());
            if (flg != IsLeft() && GetEnemyDistance (enemy) > 0.5f) {
              SetLeftFlg (flg);
              ChargeStart(0.01f, IsLeft() ? 180.0f : 0.0f, 0.1f);
            }
          }
          else {
            ChargeStart(0.01f, IsLeft() ? 180.0f : 0.0f, 0.1f);
          }
        }
        else {
          // On the ground it faces left when right of x = 0 and charges straight at 90 degrees.
          SetLeftFlg (GetPosX() > 0.0f);
          ChargeStart(0.1f, 90.0f, 1f);
        }
        waitRatio = 0.45f;
      }
      else if (lifeRatio > 0.4f) {
        // 落下を挟む.
        if (IsJumping()) {
          // In the air a strong 1.5 horizontal charge is made from the T pose, past ±0.55 turning
          // back inward, or with a 30% chance reversing facing; otherwise nothing is charged.
          bool flg = false;
          if (GetPicIndex() == PIC_IDX_ATK_T) {
            flg = true;
          }
          else if (GetPosX() < -0.55f) {
            flg = true;
            SetLeftFlg (false);
          }
          else if (GetPosX() > 0.55f) {
            flg = true;
            SetLeftFlg (true);
          }
          else if (RandomManager.Instance.GetRand() < 0.3f) {
            flg = true;
            SetLeftFlg (!IsLeft());
          }
          if (flg) {
            ChargeStart(0.01f, IsLeft() ? 180.0f : 0.0f, 1.5f);
          }
        }
        else {
          SetLeftFlg (GetPosX() > 0.0f);
          ChargeStart(0.1f, 90.0f, 1f);
        }
        waitRatio = 0.45f;
      }
      else {
        // ランダムでガンガンくるぞ!
        ChargeStart(0.2f, RandomManager.Instance.GetFloatRand (-180f, 180f), 1f);
        waitRatio = RandomManager.Instance.GetFloatRand (0.2f, 0.5f);
      }
    }
    SetCpuWaitTime (waitRatio);
  }
}
