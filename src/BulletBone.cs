/*
 * Spinning bone projectile that bounces. Its first two landings send it back up and reverse its
 * horizontal motion, both with damping. The third landing, any hit or leaving the field disables
 * it. The rotation group spins at 1080 degrees per second regardless of flight.
 */
using UnityEngine;

public class BulletBone : BaseBullet
{
    private const float FLY_SPEED_OFFSET_X = 0.25f;
    private const float FLY_SPEED_OFFSET_Y = 1.0f;
    private const float FLY_SPEED_RATIO = 1.0f;
    private const int MAX_REFLECT_NUM = 2;

    public GameObject ROTATE_GROUP;

    int mReflectNum;
    float mRotateDeg;

    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.BONE;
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
        return 0.9f;
    }

    protected override float SubGetLandFriction()
    {
        return 0.0f;
    }

    protected override void SubLanding(float jumpMoveY)
    {
        mReflectNum++;

        // With MAX_REFLECT_NUM at 2, landings 1 and 2 bounce and landing 3 ends the bone.
        if (mReflectNum <= MAX_REFLECT_NUM)
        {
            // Rebounds at 70% of the landing speed, flips its facing and heads back at 40%, so
            // walk 1.0 becomes -0.4.
            DoJump(jumpMoveY * -0.7f);
            SetLeftFlg(!IsLeft());
            DoWalk(-0.4f * GetWalkMoveX());
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_ZA);
        }
        else
        {
            SetObjEnable(false);
        }
    }

    protected override void SubBulletUpdate(float deltaTime)
    {
        // Three full turns per second, wrapped to stay within 360.
        mRotateDeg += 1080.0f * deltaTime;
        if (mRotateDeg > 360.0f) {
            mRotateDeg -= 360.0f;
        }
        MyGameobjectUtil.SetLocalEulerZ(ROTATE_GROUP, mRotateDeg);

        if (GetPosX() < GameConst.BULLET_FIELD_LEFT_X || GameConst.BULLET_FIELD_RIGHT_X < GetPosX() || GetPosY() < 0.0f || GameConst.BULLET_FIELD_TOP_Y < GetPosY()) {
            SetObjEnable(false);
        }
    }

    protected override void SubDoHitReaction()
    {
        SetObjEnable(false);
    }

    public void Shoot(BaseUnit user, float posX, float posY, float powerX, float powerY)
    {
        InitBullet(user);

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(powerX < 0.0f);
        mRotateDeg = 0.0f;
        mReflectNum = 0;

        // Adds a fixed boost of 0.25 in the facing direction and 1.0 upward to the launch power.
        DoWalk(powerX * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_X * (IsLeft() ? -1 : 1));
        DoJump(powerY * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_Y);
    }
}
