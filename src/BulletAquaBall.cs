/*
 * Water ball projectile. Shoot launches it on an arc with a fixed boost added. On landing it
 * stops, plays a splash sound and swaps the ball sprite for a frame-by-frame explosion.
 * IsExplosion reads the explosion sprite's active state, and that state also switches gravity off.
 * The ball disables itself after the last explosion frame or once it leaves the field bounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletAquaBall : BaseBullet
{
    private const float FLY_SPEED_OFFSET_X = 0.5f;
    private const float FLY_SPEED_OFFSET_Y = 0.5f;
    private const float FLY_SPEED_RATIO = 1.0f;
    private const float EXPLOSION_INTERVAL = 0.06f;

    public SpriteRenderer SPRITE_BALL;
    public SpriteRenderer SPRITE_EXPLOSION;

    public List<Sprite> LIST_PIC_EXPLOSION;

    float mExplosionCount;
    int mExplosionIndex;

    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.AQUA_BALL;
    }

    protected override bool IsAbleGoOutside()
    {
        return true;
    }

    protected override int SubGetDamagePower()
    {
        return GetParam().mDamage;
    }

    protected override EffectId.ID SubGetDamageEffect()
    {
        return EffectId.ID.PUNCH;
    }

    protected override SoundId.ID SubGetDamageSound()
    {
        return SoundId.ID.SE_BLOW;
    }

    protected override float SubGetGravityRatio()
    {
        // Gravity stops while exploding, so the splash stays where it landed.
        return IsExplosion() ? 0.0f : 0.9f;
    }

    protected override void SubLanding(float jumpMoveY)
    {
        if (!IsExplosion()) {
            DoExplosion(0);
        }
    }

    protected override void SubBulletUpdate(float deltaTime)
    {
        // Stays zero until DoExplosion, so no frames advance in flight. Each 0.06 s step shows the
        // next frame, and stepping past the last frame disables the bullet.
        if (mExplosionCount > 0.0f) {
            mExplosionCount -= deltaTime;
            if (mExplosionCount <= 0.0f) {
                mExplosionCount = EXPLOSION_INTERVAL;
                mExplosionIndex++;
                if (mExplosionIndex >= LIST_PIC_EXPLOSION.Count) {
                    SetObjEnable(false);
                } else {
                    SPRITE_EXPLOSION.sprite = LIST_PIC_EXPLOSION[mExplosionIndex];
                }
            }
        }

        // Below ground or past the field edges the ball is switched off, whether it is exploding
        // or not.
        if (GetPosX() < GameConst.BULLET_FIELD_LEFT_X || GameConst.BULLET_FIELD_RIGHT_X < GetPosX() || GetPosY() < 0.0f || GameConst.BULLET_FIELD_TOP_Y < GetPosY()) {
            SetObjEnable(false);
        }
    }

    public void Shoot(BaseUnit user, float posX, float posY, float powerX, float powerY)
    {
        InitBullet(user);

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(powerX < 0.0f);

        SPRITE_BALL.gameObject.SetActive(true);
        SPRITE_EXPLOSION.gameObject.SetActive(false);
        mExplosionCount = 0.0f;

        // The sideways boost applies only when powerX is nonzero, and it points in the facing
        // direction. powerX -1 with powerY 0.5 gives walk -1.5 and jump 1.0, while powerX 0 gives
        // walk 0.
        float offsetX = powerX != 0.0f ? FLY_SPEED_OFFSET_X : 0.0f;
        float offsetY = FLY_SPEED_OFFSET_Y;

        DoWalk(powerX * FLY_SPEED_RATIO + offsetX * (IsLeft() ? -1 : 1));
        DoJump(powerY * FLY_SPEED_RATIO + offsetY);
    }

    private bool IsExplosion()
    {
        return SPRITE_EXPLOSION.gameObject.activeInHierarchy;
    }

    private void DoExplosion(int startIndex)
    {
        DoWalk(0.0f);
        DoJump(0.0f);

        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_SPLASH);

        mExplosionIndex = startIndex;

        SPRITE_BALL.gameObject.SetActive(false);
        SPRITE_EXPLOSION.gameObject.SetActive(true);
        // LIST_PIC_EXPLOSION must hold at least startIndex + 1 sprites.
        SPRITE_EXPLOSION.sprite = LIST_PIC_EXPLOSION[mExplosionIndex];

        mExplosionCount = EXPLOSION_INTERVAL;
    }
}
