/*
 * Arrow that flies along a power vector, turns its sprite to follow its velocity and explodes when
 * it lands or hits. The explosion zeroes movement and gravity, plays a sound and steps through
 * explosion frames every 0.08 seconds, after which the bullet disables itself. The explosion
 * sprite's active state is the only record of whether the arrow has exploded.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletLoveArrow : BaseBullet {

  //速さ＝打距離ｘFLY_SPEED_RATIO＋これ
  const float FLY_SPEED_OFFSET = 0.5f;
  //速さ＝打距離ｘこれ＋FLY_SPEED_OFFSET
  const float FLY_SPEED_RATIO  = 1.5f;

  //爆破パタパタインターバル
  const float EXPLOSION_INTERVAL = 0.08f;


  public SpriteRenderer SPRITE_ARROW;
  public SpriteRenderer SPRITE_EXPLOSION;
  public List<Sprite> LIST_PIC_EXPLOSION;


  private float mExplosionCount = 0f;
  private int mExplosionIndex = 0;

  
  override protected BulletId.ID SubGetBulletId () {
    return BulletId.ID.LOVE_ARROW;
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
    return IsExplosion () ? 0f : 0.75f;
  }
  override protected float SubGetLandFriction () {
    return 999f;
  }

  override protected void SubLanding (float jumpMoveY) {
      if( ! IsExplosion () ) {
        DoExplosion (0);
      }
      //反射はしない
  }

    //実際の更新処理
  override protected void SubBulletUpdate (float deltaTime) {
    // A positive count means the explosion is running; at 0 the arrow is still flying and only its
    // rotation is updated.
    if (0f < mExplosionCount) {
      mExplosionCount -= deltaTime;
      if (mExplosionCount <= 0f) {
        mExplosionCount = EXPLOSION_INTERVAL;
        mExplosionIndex++;
        if (LIST_PIC_EXPLOSION.Count <= mExplosionIndex) {
          SetObjEnable (false);
        } else {
          SPRITE_EXPLOSION.sprite = LIST_PIC_EXPLOSION [mExplosionIndex];
        }
      }
    } else {
      // The absolute walk speed keeps the angle between -90 and 90 degrees whichever way the arrow
      // flies, matching the angle set in Shoot.
      float rad = Mathf.Atan2( GetJumpMoveY () , Mathf.Abs( GetWalkMoveX () ));
      MyGameobjectUtil.SetLocalEulerZ (SPRITE_ARROW.gameObject ,
                                       rad*Mathf.Rad2Deg);
    }
    //場外判定
    if( GetPosX () < GameConst.BULLET_FIELD_LEFT_X || GameConst.BULLET_FIELD_RIGHT_X < GetPosX () ||
        GetPosY () < 0f || GameConst.BULLET_FIELD_TOP_Y < GetPosY () ) {
      SetObjEnable (false);
    }
  }

  override protected void SubDoHitReaction () {
    if (!IsExplosion ()) {
      DoExplosion (0);
    }
  }

  public void Shoot (BaseUnit user,  float posX, float posY, float powerX, float powerY) {
    InitBullet (user);

    // Horizontal power smaller than 0.05 is raised to 0.05 with its sign, and exactly 0 becomes
    // +0.05. The arrow therefore always has some sideways speed and faces right when shot
    // straight.
    if (Mathf.Abs (powerX) < 0.05f) {
      powerX = 0.05f * (powerX < 0 ? -1 : 1);
    }

    SetPosX (posX);
    SetPosY (posY);
    SetLeftFlg (powerX < 0);

    SPRITE_ARROW.gameObject.SetActive (true);
    SPRITE_EXPLOSION.gameObject.SetActive (false);
    mExplosionCount = 0f;
    

    float rad = Mathf.Atan2 (powerY, Mathf.Abs (powerX));
    float rawSpeed = Mathf.Sqrt (powerX * powerX + powerY * powerY);
    // Example: power (0.3, 0.4) gives rawSpeed = 0.5, so speed = 0.5 * 1.5 + 0.5 = 1.25, split into walk
    // ±0.75 and jump 1.0.
    float speed = rawSpeed * FLY_SPEED_RATIO + FLY_SPEED_OFFSET;

    MyGameobjectUtil.SetLocalEulerZ (SPRITE_ARROW.gameObject , rad*Mathf.Rad2Deg);
    // Cosine of this angle is never negative, so the horizontal direction comes only from IsLeft.
    DoWalk (Mathf.Cos (rad) * speed * (IsLeft () ? -1 : 1));
    DoJump (Mathf.Sin (rad) * speed);
  }
  //===

  bool IsExplosion () {
    return SPRITE_EXPLOSION.gameObject.activeInHierarchy;
  }

  /// <summary>
  /// startIndex picks the first explosion frame; both callers here pass 0.
  /// </summary>
  void DoExplosion (int startIndex) {
    DoWalk (0f);
    DoJump (0f);

    AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_LOVE);

    mExplosionIndex = startIndex;
    SPRITE_ARROW.gameObject.SetActive (false);
    SPRITE_EXPLOSION.gameObject.SetActive (true);
    SPRITE_EXPLOSION.sprite = LIST_PIC_EXPLOSION [mExplosionIndex];
    mExplosionCount = EXPLOSION_INTERVAL;
  }
}
