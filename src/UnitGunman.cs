/*
 * Defines the Gunman unit, which deals body damage as a punch and fires pooled bullets.
 * SubDoAttack fires a vertical shot for TOP and BOTTOM and a sideways shot for RIGHT, but only
 * while IsAbleShootGun holds; otherwise it plays a click and makes a smaller move. Shots fired
 * while jumping raise mReloadCount, and SubLanding resets it, so at most MAX_RELOAD_NUM shots can
 * be fired per airborne stretch. GetGun builds the bullet pool on first use, SubUnitUpdate
 * advances the bullets, and SubDoDeathAction disables them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnitGunman : BaseUnit {

  //--------------------------------
  // 定数.

  // ジャンプパワー.
  private const float JUMP_POWER = 1.5f;

  // 画像切替番号.
  private const int PIC_IDX_ATK_T = 10;
  private const int PIC_IDX_ATK_TR = 11;
  private const int PIC_IDX_ATK_R = 12;
  private const int PIC_IDX_ATK_BR = 13;
  private const int PIC_IDX_ATK_B = 14;
  /// <summary>
  /// RGUN is not used by this unit.
  /// </summary>
  private const int PIC_IDX_ATK_RGUN = 15;

  // 弾最大個数.
  private const int MAX_GUN_NUM = 1;

  // リロード最大回数.
  private const int MAX_RELOAD_NUM = 3;


  //--------------------------------
  // private.メンバ変数.

  // turn off the warnning(0414).
  #pragma warning disable 414

  // 弾プレハブ.
  public GameObject PREFAB_GUN;

  #pragma warning restore 414

  // 弾リスト.
  private List<BulletGun> mGunList;

  // リロードカウント.
  private int mReloadCount;


  //--------------------------------
  // private.

  protected override void SubInitUnit() {
  }

  protected override UnitId.ID SubGetUnitId() {
    return UnitId.ID.GUNMAN;
  }

  protected override void SubUnitUpdate (float deltaTime) {
    // 撃った弾の時間を進める.
    if (mGunList != null) {
      foreach (BulletGun g in mGunList) {
        g.UpdateObj (deltaTime);
      }
    }
  }

  protected override void SubDoDeathAction() {
    if (mGunList != null) {
      foreach (BulletGun g in mGunList) {
        g.SetObjEnable (false);
      }
    }
  }

  protected override int SubGetNowBodyPower () {
    switch (GetPicIndex()) {
    case POSE_IDX_DAMAGE:
      return 0;
    default:
      return GetParam().mAttackPower;
    }
  }

  protected override EffectId.ID SubGetNowAttackEffect () {
    return EffectId.ID.PUNCH;
  }

  protected override SoundId.ID SubGetNowAttackSound () {
    return SoundId.ID.SE_BLOW;
  }

  protected override void SubDoAttack (SlingDirectionId.ID dir, float powerX, float powerY) {
    // Facing changes only for horizontal power above 0.3, and shot directions and offsets below
    // read that facing.
    if (Mathf.Abs(powerX) > 0.3f) {
      SetLeftFlg(powerX < 0.0f);
    }

    switch (dir) {
    case SlingDirectionId.ID.TOP:
      if (IsAbleShootGun()) {
        if (IsJumping()) {
          DoWalk (0.0f);
        }
        else {
          // On the ground the upward shot pushes 0.3 away from the facing direction, in the air
          // horizontal motion stops, and a powerY*-0.45 jump is applied as recoil.
          DoWalk (0.3f * (IsLeft() ? 1 : -1));
        }
        DoJump (powerY * JUMP_POWER * -0.3f);
        ShootTateGun (true,
          GetPosX() + 0.02f * (IsLeft() ? -1 : 1),
          GetPosY() + 0.135f);
      }
      else {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_KATI);
        DoJump (powerY * JUMP_POWER * -0.1f);
      }
      ChangePic(PIC_IDX_ATK_T);
      break;
    case SlingDirectionId.ID.TOP_RIGHT:
      // This direction never fires; it is a melee jump whose DoUnitJump result is ignored, so the
      // walk always applies.
      DoUnitJump (powerY * JUMP_POWER * 1.1f + 0.3f);
      DoWalk (powerX * 1.2f);
      AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
      ChangePic(PIC_IDX_ATK_TR);
      break;
    case SlingDirectionId.ID.RIGHT:
      if (IsAbleShootGun()) {
        // A sideways shot gives a 0.3 hop and a walk of powerX*-0.3, against the flick.
        DoJump (0.3f);
        DoWalk (powerX * -0.3f);
        ShootYokoGun (IsLeft(), 
          GetPosX() + 0.06f * (IsLeft() ? -1 : 1),
          GetPosY() + 0.045f);
      }
      else {
        // With no shot available the hop happens only on the ground.
        if ( ! IsJumping()) {
          DoJump (0.1f);
        }
        DoWalk (powerX * -0.1f);
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_KATI);
      }
      ChangePic(PIC_IDX_ATK_R);
      break;
    case SlingDirectionId.ID.BOTTOM_RIGHT:
      ChangePic(PIC_IDX_ATK_BR);
      if (IsJumping()) {
        DoWalk (0.5f * (IsLeft() ? -1 : 1) + powerX * 1.0f);
        DoJump (powerY * JUMP_POWER * 0.5f);
      }
      else {
        // On the ground JUMP_POWER is the base walk speed: 1.5 in the facing direction plus
        // powerX, e.g. facing right with powerX 0.8 gives 2.3.
        DoWalk (JUMP_POWER * (IsLeft() ? -1 : 1) + powerX * 1.0f);
      }
      break;
    case SlingDirectionId.ID.BOTTOM:
      ChangePic(PIC_IDX_ATK_B);
      DoWalk (0.0f);
      if (IsAbleShootGun()) {
        DoJump (powerY * JUMP_POWER * -0.6f);
        ShootTateGun (false,
          GetPosX() + 0.02f * (IsLeft() ? -1 : 1),
          GetPosY() + 0.035f);
      }
      else {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_KATI);
      }
      break;
    }
  }

  protected override void SubLanding(float jumpMoveY) {
    base.SubLanding(jumpMoveY);
    // Landing resets the airborne shot count so the gun can fire again.
    mReloadCount = 0;
  }

  protected override float SubGetLandFriction () {
    if ( IsCharging() ) {
      return CHARGING_LAND_FRICTION;
    }

    switch (GetPicIndex()) {
    case PIC_IDX_ATK_T:
      return 3.0f;
    case PIC_IDX_ATK_BR:
      return 5.0f;
    default:
      return CHARGING_LAND_FRICTION;
    }
  }

  protected override void SubDoCpuAction (BaseUnit enemy) {
    if (IsAbleNextCpuCharge()) {

      // 上または下にいたら弾を撃つ.
      float posYDiff = Mathf.Abs (GetPosY() - enemy.GetPosY());
      float dist = GetEnemyDistance (enemy);
      // When almost directly above or below the enemy (horizontal distance under 0.1, vertical gap
      // over 0.3), it charges at -90 if the enemy is lower, else 90.
      if (dist < 0.1f && posYDiff > 0.3f && IsAbleShootGun()) {
        ChargeStart(RandomManager.Instance.GetFloatRand (0.05f, 0.1f),
          enemy.GetPosY() < GetPosY() ? -90.0f : 90.0f, 1.0f);
      }
      // 近い時はパンチ.
      else if (dist < 0.5f) {
        // Close range: it faces left when right of x = 0, then picks 50/130 at random from the BR
        // pose, a level shot if level with the enemy and able to fire, or a -120/-60 charge.
        SetLeftFlg (GetPosX() > 0.0f);

        float deg = 0.0f;
        if (GetPicIndex() == PIC_IDX_ATK_BR) {
          if (RandomManager.Instance.GetRand() < 0.5f) {
            deg = IsLeft() ? 130.0f : 50.0f;
          }
          else {
            deg = IsLeft() ? 50.0f : 130.0f;
          }
        }
        else if (posYDiff < 0.1f && IsAbleShootGun()) {
          // 飛び道具撃つならちゃんと向く.
          SetLeftFlg (enemy.GetPosX() < GetPosX());

          deg = IsLeft() ? 180.0f : 0.0f;
        }
        else {
          deg = IsLeft() ? -120.0f : -60.0f;
        }
        ChargeStart(RandomManager.Instance.GetFloatRand (0.05f, 0.2f), deg, 1f);
      }
      else {

        float deg = 0.0f;
        // 平行の時は移動して合わせにいく.
        SetLeftFlg (enemy.GetPosX() < GetPosX());

        // Far range: it faces the enemy and shoots level when within 0.3 vertically; otherwise it
        // charges at 45..60 when left of x = 0, else at 120..135.
        if (posYDiff < 0.3f && IsAbleShootGun()) {
          deg = IsLeft() ? 180.0f : 0.0f;
        }
        else if (GetPosX() < 0.0f) {
          deg = RandomManager.Instance.GetFloatRand (45, 60);
        }
        else {
          deg = RandomManager.Instance.GetFloatRand (120, 135);
        }
        ChargeStart(RandomManager.Instance.GetFloatRand (0.2f, 0.3f), deg, 1f);
      }
    }

    SetCpuWaitTime (RandomManager.Instance.GetFloatRand (0.3f, 0.6f));
  }

  private bool IsAbleShootGun() {
    // GetGun may build the pool here, so this check can create objects on first use.
    return mReloadCount < MAX_RELOAD_NUM &&
      GetGun() != null;
  }

  private bool ShootYokoGun (bool leftFlg, float posX, float posY) {
    BulletGun tmp = GetGun();
    if (tmp != null) {
      if (IsJumping()) {
        // Only airborne shots count toward the reload limit; grounded shots are unlimited apart
        // from the free-bullet check.
        ++mReloadCount;
      }
      AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_GUN);
      tmp.Shoot(this, leftFlg, posX, posY);
      return true;
    }
    return false;
  }

  private bool ShootTateGun (bool upFlg, float posX, float posY) {
    BulletGun tmp = GetGun();
    if (tmp != null) {
      if (IsJumping()) {
        ++mReloadCount;
      }
      AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_GUN);
      tmp.ShootTate(this, upFlg, posX, posY);
      return true;
    }
    return false;
  }

  /// <summary>
  /// Builds the pool once as disabled children at local origin, then returns the first disabled
  /// bullet, or null when every bullet is in flight; with MAX_GUN_NUM at 1 there is at most one
  /// bullet out.
  /// </summary>
  private BulletGun GetGun() {
    if (mGunList == null) {
      mGunList = new List<BulletGun>();
      for (int i = 0; i < MAX_GUN_NUM; ++i) {
        GameObject tmp = Instantiate(PREFAB_GUN, Vector3.zero, Quaternion.identity);
        tmp.transform.SetParent(transform);
        MyGameobjectUtil.SetLocalPositionXY (tmp, 0.0f, 0.0f);

        BulletGun gun = tmp.GetComponent<BulletGun>();
        gun.SetObjEnable (false);
        mGunList.Add (gun);
      }
    }

    foreach (BulletGun g in mGunList) {
      if (g.IsObjEnable() == false) {
        return g;
      }
    }
    return null;
  }
}
