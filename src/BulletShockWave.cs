/*
 * Ground-hugging wave launched from a power vector with a fixed push in its facing direction. Zero
 * land friction keeps it sliding after touchdown. It switches between air and ground animation
 * loops until it leaves the bullet field.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletShockWave : BaseBullet {

  const float FLY_SPEED_OFFSET_X = 1f;
  const float FLY_SPEED_OFFSET_Y = -0.25f;
  const float FLY_SPEED_RATIO  = 0.75f;

  const float PIC_CHANGE_INTERVAL = 0.05f;


  public SpriteRenderer SPRITE_POSE;
  public List<Sprite> LIST_PIC_JUMP;
  public List<Sprite> LIST_PIC_LAND;

  private float mPicChangeCount = 0f;
  private int mPicChangeIndex = 0;

  
  override protected BulletId.ID SubGetBulletId () {
    return BulletId.ID.SHOCKWAVE;
  }

  override protected bool IsAbleGoOutside () {
    return true;
  }

  override protected int SubGetDamagePower () {
    return GetParam ().mDamage;
  }
  override protected EffectId.ID SubGetDamageEffect () {
    return EffectId.ID.PUNCH;
  }
  override protected SoundId.ID SubGetDamageSound () {
    return SoundId.ID.SE_BLOW;
  }
  override protected float SubGetLandFriction () {
    return 0f;
  }

    //実際の更新処理
  override protected void SubBulletUpdate (float deltaTime) {

    // One frame index serves both lists, so switching between air and ground carries the index
    // over; it wraps to 0 only when it reaches the current list's length.
    mPicChangeCount -= deltaTime;
    if (mPicChangeCount <= 0f) {
      mPicChangeCount = PIC_CHANGE_INTERVAL;
      mPicChangeIndex ++;

      if (IsJumping ()) {
        if (LIST_PIC_JUMP.Count <= mPicChangeIndex) {
          mPicChangeIndex = 0;
        }
        SPRITE_POSE.sprite = LIST_PIC_JUMP [mPicChangeIndex];
      } else {
        if (LIST_PIC_LAND.Count <= mPicChangeIndex) {
          mPicChangeIndex = 0;
        }
        SPRITE_POSE.sprite = LIST_PIC_LAND [mPicChangeIndex];
      }

    }


    //場外判定
    if( GetPosX () < GameConst.BULLET_FIELD_LEFT_X || GameConst.BULLET_FIELD_RIGHT_X < GetPosX () ||
        GetPosY () < 0f || GameConst.BULLET_FIELD_TOP_Y < GetPosY () ) {
      SetObjEnable (false);
    }
  }

  //===

  public void Shoot (BaseUnit user,  float posX, float posY, float powerX, float powerY) {
    InitBullet (user);
    SetPosX (posX);
    SetPosY (posY);
    SetLeftFlg (powerX < 0);

    // A count of 0 makes the first update change frame at once, moving the index straight to 1.
    mPicChangeCount = 0f;
    mPicChangeIndex = 0;

    // For example, powerX -0.4 facing left gives walk -0.4*0.75 - 1 = -1.3, and powerY 0.2 gives
    // jump 0.15 - 0.25 = -0.1.
    DoWalk (powerX * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_X*(IsLeft()?-1:1));
    DoJump (powerY * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_Y );
  }
  //===
}
