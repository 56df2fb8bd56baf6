/*
 * Dark ball that flies on an arc and bounces off the ground. It reverses its horizontal motion on
 * reaching x ±0.8, which keeps it within a central band. Its sprite cycles through LIST_PIC every
 * 0.08 s. It disables on its third landing, on a landing too slow to bounce, or on leaving the
 * field.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletDarkBallM : BaseBullet
{
    private const float FLY_SPEED_OFFSET = 0.4f;
    private const float FLY_SPEED_RATIO = 0.4f;
    private const float PIC_CHANGE_INTERVAL = 0.08f;
    private const int MAX_REFLECT_NUM = 3;

    public GameObject POSE;

    public SpriteRenderer SPRITE;
    public List<Sprite> LIST_PIC;

    float mPicChangeCount;
    int mCurrentPicIndex;
    int mReflectNum;

    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.DARK_BALL_M;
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
        return 0.5f;
    }

    protected override float SubGetLandFriction()
    {
        return 0.0f;
    }

    protected override void SubLanding(float jumpMoveY)
    {
        mReflectNum++;

        // Bounces at 80% only on the first two landings, and only when falling faster than 0.2.
        if(mReflectNum < MAX_REFLECT_NUM && jumpMoveY < -0.2f) {
            DoJump(jumpMoveY * -0.8f);
        } else {
            SetObjEnable(false);
        }
    }

    protected override void SubBulletUpdate(float deltaTime)
    {
        mPicChangeCount -= deltaTime;
        if (mPicChangeCount <= 0.0f) {
            mPicChangeCount = PIC_CHANGE_INTERVAL;
            mCurrentPicIndex++;
            if(mCurrentPicIndex >= LIST_PIC.Count) {
                mCurrentPicIndex = 0;
            }
            SPRITE.sprite = LIST_PIC[mCurrentPicIndex];
        }

        // Reverses only while moving outward at or past ±0.8, so a ball that has already turned
        // back is not flipped again on the next frame. The facing flag is left unchanged.
        if(GetWalkMoveX() < 0.0f) {
            if(GetPosX() <= -0.8f) {
                DoWalk(GetWalkMoveX() * -1.0f);
            }
        }else if(GetWalkMoveX() > 0.0f) {
            if (GetPosX() >= 0.8f) {
                DoWalk(GetWalkMoveX() * -1.0f);
            }
        }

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

        mReflectNum = 0;

        // A 0.4 offset in the facing direction plus 0.4 × power. powerX 1 with powerY 1 gives walk
        // 0.8 and jump 0.8, and powerX -1 gives walk -0.8.
        DoWalk(FLY_SPEED_OFFSET * (IsLeft() ? -1 : 1) + FLY_SPEED_RATIO * powerX);
        DoJump(FLY_SPEED_OFFSET + FLY_SPEED_RATIO * powerY);
    }
}
