/*
 * Lobbed shell. Shoot adds fixed offsets to the scaled power and gravity 1.2 pulls it down.
 * Landing or hitting swaps the shell sprite for an explosion that stops all motion and shows a
 * frame every 0.06 seconds before the bullet disables itself. Whether it is exploding is read from
 * the explosion sprite's active state, which Shoot turns off.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletShell : BaseBullet {

  const float FLY_SPEED_OFFSET_X = 0.25f;
  const float FLY_SPEED_OFFSET_Y = 1f;
  const float FLY_SPEED_RATIO  = 1f;

  const float EXPLOSION_INTERVAL = 0.06f;


  public SpriteRenderer SPRITE_SHELL;
  public SpriteRenderer SPRITE_EXPLOSION;
  public List<Sprite> LIST_PIC_EXPLOSION;


  private float mExplosionCount = 0f;
  private int mExplosionIndex = 0;

  
  override protected BulletId.ID SubGetBulletId () {
    return BulletId.ID.SHELL;
  }

  override protected bool IsAbleGoOutside () {
    return true;
  }

  override protected int SubGetDamagePower () {
    return GetParam ().mDamage;
  }
  override protected EffectId.ID SubGetDamageEffect () {
    return EffectId.ID.ZERO;
  }
  override protected SoundId.ID SubGetDamageSound () {
    return SoundId.ID.SE_ZERO;
  }
  override protected float SubGetGravityRatio () {
    // Gravity drops to 0 while exploding, so the stopped explosion stays where it started.
    return IsExplosion () ? 0f : 1.2f;
  }

  override protected void SubLanding (float jumpMoveY) {
      if( ! IsExplosion () ) {
        DoExplosion (0);
      }
      //反射はしない
  }

    //実際の更新処理
  override protected void SubBulletUpdate (float deltaTime) {
    // mExplosionCount stays 0 from Shoot until DoExplosion sets it, so frames only advance during
    // an explosion.
    if (0f < mExplosionCount) {
      mExplosionCount -= deltaTime;
      if (mExplosionCount <= 0f) {
        mExplosionCount = EXPLOSION_INTERVAL;
        mExplosionIndex++;
        // The step after the last frame runs past the list and disables the bullet, so N frames
        // last about N times 0.06 seconds.
        if (LIST_PIC_EXPLOSION.Count <= mExplosionIndex) {
          SetObjEnable (false);
        } else {
          SPRITE_EXPLOSION.sprite = LIST_PIC_EXPLOSION [mExplosionIndex];
        }
      }
    }
    //場外判定
    if( GetPosX () < GameConst.BULLET_FIELD_LEFT_X || GameConst.BULLET_FIELD_RIGHT_X < GetPosX () ||
        GetPosY () < 0f || GameConst.BULLET_FIELD_TOP_Y < GetPosY () ) {
      SetObjEnable (false);
    }
  }

  override protected void SubDoHitReaction () {
    if (!IsExplosion ()) {
      // A hit starts the explosion at frame 1, skipping the first frame that a landing shows.
      DoExplosion (1);
    }
  }

  //===

  public void Shoot (BaseUnit user,  float posX, float posY, float powerX, float powerY) {
    InitBullet (user);
    SetPosX (posX);
    SetPosY (posY);
    SetLeftFlg (powerX < 0);

    SPRITE_SHELL.gameObject.SetActive (true);
    SPRITE_EXPLOSION.gameObject.SetActive (false);
    mExplosionCount = 0f;
    

    // For example, powerX 0.5 and powerY 0.2 give walk 0.75 and jump 1.2. powerX -0.5 faces left
    // and gives walk -0.75.
    DoWalk (powerX * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_X*(IsLeft()?-1:1));
    DoJump (powerY * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_Y );
  }
  //===

  bool IsExplosion () {
    return SPRITE_EXPLOSION.gameObject.activeInHierarchy;
  }
  void DoExplosion (int startIndex) {
    DoWalk (0f);
    DoJump (0f);


    AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_BOM);


    mExplosionIndex = startIndex;
    SPRITE_SHELL.gameObject.SetActive (false);
    SPRITE_EXPLOSION.gameObject.SetActive (true);
    SPRITE_EXPLOSION.sprite = LIST_PIC_EXPLOSION [mExplosionIndex];
    mExplosionCount = EXPLOSION_INTERVAL;
  }
}
