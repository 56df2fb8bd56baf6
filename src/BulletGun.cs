/*
 * Straight-shot projectile. Shoot sends it sideways and ShootTate sends it up or down, each
 * showing the matching pose object and moving at a fixed speed of 2.0. It disables itself when it
 * hits something or leaves the bullet field.
 */
using UnityEngine;

public class BulletGun : BaseBullet {

  //飛ぶ速さ）
  const float FLY_SPEED_X = 2.0f;

  public GameObject POSE_YOKO;
  public GameObject POSE_TATE;

  override protected BulletId.ID SubGetBulletId () {
    return BulletId.ID.GUN;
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

  /// <summary>
  /// Each update disables the bullet once it is left of the field's left limit, right of the right
  /// limit, below Y 0 or above the top limit.
  /// </summary>
  override protected void SubBulletUpdate (float deltaTime) {
    //場外判定
    if( GetPosX () < GameConst.BULLET_FIELD_LEFT_X || GameConst.BULLET_FIELD_RIGHT_X < GetPosX () ||
        GetPosY () <  0f   || GameConst.BULLET_FIELD_TOP_Y <  GetPosY () ) {
      SetObjEnable (false);
    }
  }

  override protected void SubDoHitReaction () {
    SetObjEnable (false);
  }

  //===

  public void Shoot (BaseUnit user, bool leftFlg, float posX, float posY) {
    InitBullet (user);
    SetPosX (posX);
    SetPosY (posY);
    SetLeftFlg (leftFlg);

    POSE_YOKO.SetActive (true);
    POSE_TATE.SetActive (false);

    SetFlyMove (FLY_SPEED_X, 0f);
  }
  public void ShootTate (BaseUnit user, bool upFlg, float posX, float posY) {
    InitBullet (user);
    SetPosX (posX);
    SetPosY (posY);

    POSE_YOKO.SetActive (false);
    POSE_TATE.SetActive (true);

    // Vertical speed reuses the horizontal constant: upFlg true gives +2.0 and false gives -2.0.
    // The left flag is not set here.
    SetFlyMove (0f, FLY_SPEED_X*( upFlg ? 1 : -1 ));
  }
}
