/*
 * Dark ball that rises straight up from the shooter and falls back. In flight it alternates frames
 * 0 and 1 every 0.05 s. On landing, with a land friction of 9999, it plays frames 2 through 5 and
 * then disables. Its own ChangePic records the current frame so the update knows which step
 * follows. Leaving the field also disables it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletDarkBallL : BaseBullet
{
    private const float FLY_SPEED_OFFSET = 0.4f;
    private const float FLY_SPEED_RATIO = 0.4f;
    private const float PIC_CHANGE_INTERVAL = 0.05f;

    public GameObject POSE;

    public SpriteRenderer SPRITE;
    public List<Sprite> LIST_PIC;

    float mPicChangeCount;
    int mCurrentPicIndex;

    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.DARK_BALL_L;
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
        return 9999.0f;
    }

    protected override void SubLanding(float jumpMoveY)
    {
        mPicChangeCount = PIC_CHANGE_INTERVAL;
        // Landing starts the end sequence: frame 2 now, then 3, 4 and 5 at 0.05 s steps. The ball
        // disables on the step after 5, 0.2 s after landing.
        ChangePic(2);
    }

    protected override void SubBulletUpdate(float deltaTime)
    {
        mPicChangeCount -= deltaTime;
        if(mPicChangeCount <= 0.0f) {
            mPicChangeCount = PIC_CHANGE_INTERVAL;

            switch(mCurrentPicIndex) {
            case 0: ChangePic(1); break;
            case 1: ChangePic(0); break;
            case 2: ChangePic(3); break;
            case 3: ChangePic(4); break;
            case 4: ChangePic(5); break;
            case 5: SetObjEnable(false); break;
            }
        }

        if(GetPosX() < GameConst.BULLET_FIELD_LEFT_X || GameConst.BULLET_FIELD_RIGHT_X < GetPosX() || GetPosY() < 0.0f || GameConst.BULLET_FIELD_TOP_Y < GetPosY()) {
            SetObjEnable(false);
        }
    }

    public void Shoot(BaseUnit user, float posX, float posY, float powerX, float powerY)
    {
        InitBullet(user);

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(powerX < 0.0f);

        ChangePic(0);
        DoWalk(0.0f);
        // There is no sideways motion. The rise is 0.4 + 0.4 × powerY, for example 0.8 for powerY
        // 1, and powerX only sets the facing.
        DoJump(FLY_SPEED_OFFSET + FLY_SPEED_RATIO * powerY);
    }

    private void ChangePic(int index)
    {
        mCurrentPicIndex = index;
        // LIST_PIC must hold at least six sprites for the sequence above.
        SPRITE.sprite = LIST_PIC[mCurrentPicIndex];
    }
}
