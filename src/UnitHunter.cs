/*
 * Defines the Hunter unit, which deals no body damage and attacks by shooting arrows from a pool
 * of MAX_ARROW_NUM. Each sling direction sets a pose and fires an arrow with the sling power. A
 * successful shot pushes the unit back, and the two downward directions also apply a jump recoil,
 * halved when no arrow was free. SubUnitUpdate advances the pooled arrows and SubDoDeathAction
 * disables them. SubDoCpuAction chooses a retreat or an aimed shot from the enemy distance and
 * from how many arrows are in flight.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnitHunter : BaseUnit {

  //--------------------------------
  // 定数.

  // 最大矢数.
  private const int MAX_ARROW_NUM = 3;

  // ジャンプパワー.
  private const float JUMP_POWER = 1.5f;

  // 画像切替番号.
  private const int PIC_IDX_ATK_T = 10;
  private const int PIC_IDX_ATK_TR = 11;
  private const int PIC_IDX_ATK_R = 12;
  private const int PIC_IDX_ATK_BR = 13;
  private const int PIC_IDX_ATK_B = 14;


  //--------------------------------
  // private.メンバ変数.

  // turn off the warnning(0414).
  #pragma warning disable 414

  // 矢プレハブ.
  public GameObject PREFAB_ARROW;

  #pragma warning restore 414

  // 矢リスト.
  private List<BulletArrow> mArrowList;


  //--------------------------------
  // private.

  protected override void SubInitUnit() {
  }

  protected override UnitId.ID SubGetUnitId() {
    return UnitId.ID.HUNTER;
  }

  protected override void SubUnitUpdate (float deltaTime) {
    if (mArrowList != null) {
      foreach (BulletArrow a in mArrowList) {
        a.UpdateObj (deltaTime);
      }
    }
  }

  protected override int SubGetNowBodyPower () {
    return 0;
  }

  protected override void SubDoDeathAction() {
    if (mArrowList != null) {
      foreach (BulletArrow a in mArrowList) {
        a.SetObjEnable (false);
      }
    }
  }

  protected override void SubDoAttack (SlingDirectionId.ID dir, float powerX, float powerY) {
    switch (dir) {
    case SlingDirectionId.ID.TOP:
      ChangePic(PIC_IDX_ATK_T);
      // Facing is not changed in this method; the walk, applied only if an arrow was fired, is
      // -0.6*powerX plus 0.1 opposite the facing, e.g. facing right with powerX 0.5 gives -0.4.
      if (ShootArrow(GetPosX() + 0.04f * (IsLeft() ? -1 : 1), GetPosY() + 0.1f, powerX, powerY)) {
        DoWalk (powerX * -0.6f + 0.1f * (IsLeft() ? 1 : -1));
      }
      break;
    case SlingDirectionId.ID.TOP_RIGHT:
      ChangePic(PIC_IDX_ATK_TR);
      if (ShootArrow(GetPosX() + 0.04f * (IsLeft() ? -1 : 1), GetPosY() + 0.05f, powerX, powerY)) {
        DoWalk (powerX * -0.6f + 0.1f * (IsLeft() ? 1 : -1));
      }
      break;
    case SlingDirectionId.ID.RIGHT:
      ChangePic(PIC_IDX_ATK_R);
      if (ShootArrow(GetPosX() + 0.04f * (IsLeft() ? -1 : 1), GetPosY() + 0.03f, powerX, powerY)) {
        DoWalk (powerX * -0.6f + 0.1f * (IsLeft() ? 1 : -1));
      }
      break;
    case SlingDirectionId.ID.BOTTOM_RIGHT:
      ChangePic(PIC_IDX_ATK_BR);
      if (ShootArrow(GetPosX() + 0.035f * (IsLeft() ? -1 : 1), GetPosY() + 0.01f, powerX, powerY)) {
        // With an arrow fired the recoil jump is powerY*-1.5 and the walk -0.8*powerX; without one
        // both are halved, and the walk still depends on DoUnitJump returning true.
        if (DoUnitJump (powerY * JUMP_POWER * -1.0f)) {
          DoWalk (powerX * -0.8f);
        }
      }
      else {
        if (DoUnitJump (powerY * JUMP_POWER * -0.5f)) {
          DoWalk (powerX * -0.4f);
        }
      }
      break;
    case SlingDirectionId.ID.BOTTOM:
      ChangePic(PIC_IDX_ATK_B);
      if (ShootArrow(GetPosX() + 0.01f * (IsLeft() ? -1 : 1), GetPosY(), powerX, powerY)) {
        if (DoUnitJump (powerY * JUMP_POWER * -1.0f)) {
          DoWalk (powerX * -0.8f);
        }
      }
      else {
        if (DoUnitJump (powerY * JUMP_POWER * -0.5f)) {
          DoWalk (powerX * -0.4f);
        }
      }
      break;
    }
  }

  protected override float SubGetLandFriction () {
    if ( IsCharging() ) {
      return CHARGING_LAND_FRICTION;
    }

    // While attacking, a 3.0 friction applies; otherwise it is CHARGING_LAND_FRICTION.
    if (IsAttacking()) {
      return 3.0f;
    }

    return CHARGING_LAND_FRICTION;
  }

  protected override void SubDoCpuAction (BaseUnit enemy) {
    // The 0.5 airborne factor scales both the charge time in the mid-range branch and the final
    // wait.
    float wait = (IsJumping()) ? 0.5f : 1f;

    if (IsAbleNextCpuCharge()) {

      float dist = GetEnemyDistance (enemy);

      // 敵が近くて撃った矢が飛んでいる場合.
      if (dist <= 0.2f && CountUseArrow() >= 1) {
        bool flg = GetPosX() < enemy.GetPosX();
        if (GetPosX() > 0.5625f) {
          flg = true;
        }
        else if (GetPosX() < -0.5625f) {
          flg = false;
        }
        ChargeStart(0.1f, flg ? -45.0f : -135.0f, 1f);
      }
      else if (dist >= 1.0f) {
        // When far, the same choice is made with the test reversed, using -45 when the enemy is to
        // the left, and the same edge override.
        bool flg = GetPosX() > enemy.GetPosX();
        if (GetPosX() > 0.5625f) {
          flg = true;
        }
        else if (GetPosX() < -0.5625f) {
          flg = false;
        }
        ChargeStart(0.1f, flg ? -45.0f : -135.0f, 1f);
      }
      else {
        float deg = GetEnemyPosDeg (enemy);
        // At mid range, angles in 100..180 lose 10 and angles in 0..80 gain 10, and another 10
        // each past distance 0.7, e.g. 150 at distance 0.8 becomes 130.
        if (180.0f >= deg && deg >= 100.0f) {
          deg -= 10.0f;
          if (dist > 0.7f) {
            deg -= 10.0f;
          }
        }
        else if (80.0f >= deg && deg >= 0.0f) {
          deg += 10.0f;
          if (dist > 0.7f) {
            deg += 10.0f;
          }
        }
        ChargeStart (RandomManager.Instance.GetFloatRand (0.1f, 0.4f) * wait, deg, 1.0f);
      }
    }

    SetCpuWaitTime (RandomManager.Instance.GetFloatRand (0.2f, 1.2f) * wait);
  }

  private bool IsAbleShootArrow() {
    return GetArrow() != null;
  }

  private bool ShootArrow(float posX, float posY, float powerX, float powerY) {
    BulletArrow tmp = GetArrow();
    if (tmp != null) {
      AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_ARROW);
      tmp.Shoot (this, posX, posY, powerX, powerY);
      return true;
    }
    return false;
  }

  /// <summary>
  /// Builds the pool once as disabled children at local origin, then returns the first disabled
  /// arrow, or null when all three are in flight.
  /// </summary>
  private BulletArrow GetArrow() {
    if (mArrowList == null) {
      mArrowList = new List<BulletArrow>();
      for (int i = 0; i < MAX_ARROW_NUM; ++i) {
        GameObject tmp = Instantiate(PREFAB_ARROW, Vector3.zero, Quaternion.identity);
        tmp.transform.SetParent(transform);
        MyGameobjectUtil.SetLocalPositionXY (tmp, 0.0f, 0.0f);

        BulletArrow arrow = tmp.GetComponent<BulletArrow>();
        arrow.SetObjEnable (false);
        mArrowList.Add (arrow);
      }
    }

    foreach (BulletArrow a in mArrowList) {
      if (a.IsObjEnable() == false) {
        return a;
      }
    }
    return null;
  }

  private int CountUseArrow() {
    if (mArrowList == null) {
      return 0;
    }
    int num = 0;
    foreach (BulletArrow a in mArrowList) {
      if (a.IsObjEnable()) {
        ++ num;
      }
    }
    return num;
  }
}
