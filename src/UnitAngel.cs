/*
 * Unit whose sling attack depends on direction: upward directions jump and drift, sideways dashes,
 * and downward directions shoot a love arrow and recoil. Arrows come from a pool of MAX_ARROW_NUM,
 * built on first use as disabled children placed at the unit's local origin. The unit steps every
 * pooled arrow each frame and disables them all on death. A CPU routine picks charge angles from
 * the enemy's position and random rolls.
 */
using UnityEngine;
using System.Collections.Generic;


public class UnitAngel : BaseUnit {

private const int MAX_ARROW_NUM = 1;

private const float JUMP_POWER = 1.1f;

//attack - touch
private const int PIC_IDX_ATK_T = 10;
private const int PIC_IDX_ATK_TR = 11;
private const int PIC_IDX_ATK_R = 12;
private const int PIC_IDX_ATK_BR = 13;
private const int PIC_IDX_ATK_B = 14;

  public GameObject PREFAB_LOVE_ARROW;

  private List<BulletLoveArrow> mArrowList;

  protected override void SubInitUnit () {
  }
  override protected UnitId.ID SubGetUnitId () {
    return UnitId.ID.ANGEL;
  }

  override protected float SubGetGravityRatio () {
    return 0.5f;
  }

  override protected void SubUnitUpdate (float deltaTime) {

    if (mArrowList != null) {
      foreach (BulletLoveArrow arrow in mArrowList) {
        arrow.UpdateObj (deltaTime);
      }
    }
  }

  /// <summary>
  /// The damage pose deals no body damage; every other pose uses the parameter attack power.
  /// </summary>
  override protected int SubGetNowBodyPower () {
    switch(GetPicIndex()){
      case POSE_IDX_DAMAGE:
      return 0;
    }
    return GetParam ().mAttackPower;
  }

  override protected EffectId.ID SubGetNowAttackEffect () {
    return EffectId.ID.SLASH;
  }
  override protected SoundId.ID SubGetNowAttackSound () {
    return SoundId.ID.SE_SLASH;
  }

  override protected void SubDoDeathAction () {
    if (mArrowList != null) {
      foreach (BulletLoveArrow bullet in mArrowList) {
        bullet.SetObjEnable (false);
      }
    }
  }

  override protected void SubDoAttack (SlingDirectionId.ID dir,float powerX, float powerY) {
    SetLeftFlg(powerX<0);
    switch(dir){
      case SlingDirectionId.ID.TOP:
      // Horizontal drift is applied only when DoUnitJump reports that the jump happened.
      if ( DoUnitJump ( powerY * JUMP_POWER )) {
        DoWalk (powerX * 0.5f);
      }
      ChangePic(PIC_IDX_ATK_T);
      AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_MOVE_SLASH_S);
      break;
      case SlingDirectionId.ID.TOP_RIGHT:
      if ( DoUnitJump ( powerY * JUMP_POWER *1f )) {
        DoWalk (powerX * 0.8f);
      }
      ChangePic(PIC_IDX_ATK_TR);
      AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_MOVE_SLASH_S);
      break;
      case SlingDirectionId.ID.RIGHT:
      // The sideways dash is 1.6 times powerX on the ground but only 1.0 times in the air.
      DoWalk (powerX * (IsJumping()?1.0f:1.6f));
      ChangePic(PIC_IDX_ATK_R);
      AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_MOVE_SLASH_S);
      break;
      case SlingDirectionId.ID.BOTTOM_RIGHT:
      // Recoil happens only when a free arrow was shot; with the one-arrow pool, a second shot
      // while the first flies only changes pose. Recoil opposes the power: powerX 0.4 and powerY
      // -0.5 give walk -0.24 and jump 0.33.
      if ( ShootArrow (GetPosX()+0.035f*(IsLeft()?-1:1), GetPosY()+0.01f ,powerX ,powerY)) {
        DoJump ( powerY * JUMP_POWER * -0.6f);
        DoWalk(powerX*-0.6f);
      }
      ChangePic(PIC_IDX_ATK_BR);
      break;
      case SlingDirectionId.ID.BOTTOM:
      if ( ShootArrow (GetPosX()+0.01f*(IsLeft()?-1:1), GetPosY() ,powerX ,powerY)) {
        DoJump ( powerY * JUMP_POWER * -0.3f );
        DoWalk(powerX*-0.6f);
      }
      ChangePic(PIC_IDX_ATK_B);
      break;
    }
  }

  /// <summary>
  /// Charging and any pose not listed both use CHARGING_LAND_FRICTION; the upward attack poses get
  /// 20 and the sideways dash gets 4.
  /// </summary>
  override protected float SubGetLandFriction () {
    if (IsCharging ()) {
      return CHARGING_LAND_FRICTION;
    }
//滑りをなくす
    switch(GetPicIndex()){
      case PIC_IDX_ATK_T:
        return 20f;
      case PIC_IDX_ATK_TR:
        return 20f;
      case PIC_IDX_ATK_R:
        return 4f;
    }

    return CHARGING_LAND_FRICTION;
  }

  override protected void SubDoCpuAction (BaseUnit enemy) {
    if (IsAbleNextCpuCharge ()) {
      // The enemy counts as below when it is more than 0.2 lower than this unit.
      bool enemyIsDown = (GetPosY () - 0.2 > enemy.GetPosY ());
      // When the enemy is not below, 75 percent of decisions charge at 90 degrees plus up to 30
      // when facing left, or minus when facing right. Otherwise an enemy farther than 0.5 gets a
      // horizontal charge toward it, and a nearer one gets a charge at its angle.
      if ( (! enemyIsDown) && RandomManager.Instance.GetRand() < 0.75f ) {
        ChargeStart ( RandomManager.Instance.GetFloatRand (0.2f, 0.3f),
                      90+RandomManager.Instance.GetFloatRand (0,30 ) * (IsLeft ()? 1 : -1 ) ,
                       1.0f );
      } else {
        if (GetEnemyDistance (enemy) > 0.5f) {
          SetLeftFlg (enemy.GetPosX() < GetPosX ());
          ChargeStart ( RandomManager.Instance.GetFloatRand (0.1f, 0.4f),
                        IsLeft ()? 180 : 0 ,
                        1.0f);
        }else{
          ChargeStart ( RandomManager.Instance.GetFloatRand (0.1f, 0.4f),
                        GetEnemyPosDeg (enemy) ,
                        1.0f );
        }
      }
    }
    // The next CPU decision waits 0.3 to 0.8 seconds, whether or not a charge started.
    SetCpuWaitTime ( RandomManager.Instance.GetFloatRand (0.3f, 0.8f));
  }
  
  //矢を打っていいかどうか
  private bool IsAbleShootArrow () {
    return GetArrow () != null;
  }

  //矢を打つ	
  private bool ShootArrow (float posX ,float posY ,float powerX,float powerY) {
    BulletLoveArrow arrow = GetArrow ();
    
    if(arrow != null){
      AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_ARROW);
      
      arrow.Shoot (this, posX,posY,
                   powerX,powerY);
      return true;
    }
    return false; 
  }

  //撃ってない矢を取得する
  BulletLoveArrow GetArrow () {
    if (mArrowList == null) {
      mArrowList = new List<BulletLoveArrow> ();
      for (int i = 0; i < MAX_ARROW_NUM; i++) {
        GameObject arrowObj = Instantiate(PREFAB_LOVE_ARROW,Vector3.zero , Quaternion.identity);
        arrowObj.transform.SetParent (transform);
        MyGameobjectUtil.SetLocalPositionXY (arrowObj , 0, 0);
        
        BulletLoveArrow arrowComponent = arrowObj.GetComponent<BulletLoveArrow>();
        arrowComponent.SetObjEnable (false);
        mArrowList.Add (arrowComponent);
      }

    }
    
    // The first disabled arrow is free; null means every pooled arrow is still enabled.
    foreach (BulletLoveArrow arrow in mArrowList) {
      if (arrow.IsObjEnable () == false) {
        return arrow;
      }
    }
    return null;
  }

}
