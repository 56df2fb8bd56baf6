/*
 * Arrow projectile on a low-gravity arc whose pose is rotated to follow its flight angle while
 * airborne. It can hit only while in the air. After landing, with a land friction of 999, it lies
 * there for one second and then disables. Leaving the field bounds also disables it.
 */
using UnityEngine;

public class BulletArrow : BaseBullet
{
    private const float FLY_SPEED_OFFSET = 0.5f;
    private const float FLY_SPEED_RATIO = 1.5f;
    private const float LIFE_TIME = 1.0f;

    public GameObject POSE;

    float mLifeTime;

    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.ARROW;
    }

    protected override bool IsAbleGoOutside()
    {
        return true;
    }

    protected override bool SubIsAbleHit()
    {
        return IsJumping();
    }

    protected override int SubGetDamagePower()
    {
        return GetParam().mDamage;
    }

    protected override EffectId.ID SubGetDamageEffect()
    {
        return EffectId.ID.SLASH;
    }

    protected override SoundId.ID SubGetDamageSound()
    {
        return SoundId.ID.SE_SLASH;
    }

    protected override float SubGetGravityRatio()
    {
        return 0.75f;
    }

    protected override float SubGetLandFriction()
    {
        return 999.0f;
    }

    protected override void SubBulletUpdate(float deltaTime)
    {
        // The one-second timer runs only once the arrow is grounded.
        if (!IsJumping()) {
            mLifeTime -= deltaTime;
            if (mLifeTime <= 0.0f) {
                SetObjEnable(false);
                return;
            }
        } else {
            // Using the absolute x speed keeps the angle between -90 and 90 for either facing.
            float rad = Mathf.Atan2(GetJumpMoveY(), Mathf.Abs(GetWalkMoveX()));
            MyGameobjectUtil.SetLocalEulerZ(POSE, rad * Mathf.Rad2Deg);
        }

        if (GetPosX() < GameConst.BULLET_FIELD_LEFT_X || GameConst.BULLET_FIELD_RIGHT_X < GetPosX() || GetPosY() < 0.0f || GameConst.BULLET_FIELD_TOP_Y < GetPosY()) {
            SetObjEnable(false);
        }
    }

    public void Shoot(BaseUnit user, float posX, float posY, float powerX, float powerY)
    {
        InitBullet(user);

        mLifeTime = LIFE_TIME;

        // A near-zero x power is raised to 0.05 with its sign kept, so the arrow still has a
        // facing and some sideways motion.
        if (Mathf.Abs(powerX) < 0.05f) {
            powerX = 0.05f * (powerX >= 0.0f ? 1 : -1);
        }

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(powerX < 0.0f);

        float rad = Mathf.Atan2(powerY, Mathf.Abs(powerX));
        float rawSpeed = Mathf.Sqrt(powerX * powerX + powerY * powerY);
        // Speed comes from the length of the power vector. powerX 0.6 with powerY 0.8 gives raw
        // 1.0, speed 2.0 at about 53°, walk ±1.2 and jump 1.6.
        float speed = rawSpeed * FLY_SPEED_RATIO + FLY_SPEED_OFFSET;

        MyGameobjectUtil.SetLocalEulerZ(POSE, rad * Mathf.Rad2Deg);

        DoWalk(Mathf.Cos(rad) * speed * (IsLeft() ? -1 : 1));
        DoJump(Mathf.Sin(rad) * speed);
    }
}
