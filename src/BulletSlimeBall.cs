/*
 * Dropped blob that slides with half the given horizontal power and loops its animation. It
 * disappears after 1.5 seconds, showing three fade frames during its last 0.3 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletSlimeBall : BaseBullet {

  private const float PIC_CHANGE_INTERVAL = 0.1f;
  private const float LIFE_TIME = 1.5f;
  private const float DELETE_ACTION_TIME2 = 0.05f;
  private const float DELETE_ACTION_TIME1 = 0.15f;
  private const float DELETE_ACTION_TIME0 = 0.3f;


  public GameObject POSE;
  public SpriteRenderer SPRITE;
  public List<Sprite> LIST_PIC;
  public List<Sprite> LIST_PIC2;

  private float mPicChangeCount = 0f;
  private int mCurrentPicIndex = 0;
  private float mLifeTime = 0f;

  
  override protected BulletId.ID SubGetBulletId () {
    return BulletId.ID.SLIME_BALL;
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
  override protected float SubGetGravityRatio () {
    return 0.8f;
  }
  override protected float SubGetLandFriction () {
    return 0.5f;
  }

    //実際の更新処理
  override protected void SubBulletUpdate (float deltaTime) {

    // The looping frame advances every 0.1 seconds and wraps to 0 at the end of LIST_PIC.
    mPicChangeCount -= deltaTime;
    if (mPicChangeCount <= 0f) {
      mPicChangeCount = PIC_CHANGE_INTERVAL;
      mCurrentPicIndex ++;
      if (LIST_PIC.Count <= mCurrentPicIndex) {
        mCurrentPicIndex = 0;
      }
      SPRITE.sprite = LIST_PIC [mCurrentPicIndex];
    }

    // Fade thresholds are tested smallest first, so each range picks one frame. They set the
    // sprite after the loop above and so override it. For example, 0.1 seconds left shows
    // LIST_PIC2[1]. LIST_PIC2 needs at least three sprites.
    mLifeTime -= deltaTime;
    if (mLifeTime <= 0f) {
      SetObjEnable (false);
    } else if (mLifeTime < DELETE_ACTION_TIME2) {
      SPRITE.sprite = LIST_PIC2 [2];
    } else if (mLifeTime < DELETE_ACTION_TIME1) {
      SPRITE.sprite = LIST_PIC2 [1];
    } else if (mLifeTime < DELETE_ACTION_TIME0) {
      SPRITE.sprite = LIST_PIC2 [0];
    }
  }

  //===

  public void Put (BaseUnit user,  float posX, float posY, float powerX ) {
    InitBullet (user);
    mLifeTime = LIFE_TIME;
    SetPosX (posX);
    SetPosY (posY);
    SetLeftFlg (powerX < 0);

    SPRITE.sprite = LIST_PIC [0];

    // No jump is given, so only the walk speed of powerX times 0.5 moves it; powerX -0.6 gives
    // -0.3.
    DoWalk (powerX * 0.5f);
  }
  //===
}
