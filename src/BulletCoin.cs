/*
 * Coin that a damaged unit pops from its pool. Pop throws it from the unit's position, and for the
 * first 0.15 s it cannot hit. It bounces on landing, reports itself as money, and disables on a
 * hit or on a slow landing. The spin comes from alternating two pose objects and flipping the
 * facing on a 0.4 s cycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletCoin : BaseBullet
{
    private const float ROTATE_TIME_INTERVAL = 0.1f;

    private const float THROUGH_TIME = 0.15f;

    public List<GameObject> LIST_POSE;

    float mRotateTime;
    float mThroughTime;

    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.COIN;
    }

    protected override bool SubIsAbleHit()
    {
        return mThroughTime <= 0.0f;
    }

    protected override int SubGetDamagePower()
    {
        return GetParam().mDamage;
    }

    protected override EffectId.ID SubGetDamageEffect()
    {
        return EffectId.ID.SLASH;
    }

    protected override float SubGetGravityRatio()
    {
        return 0.75f;
    }

    protected override void SubLanding(float jumpMoveY)
    {
        // Each bounce keeps 80% of the landing speed, e.g. -1.0, then -0.8, then -0.64, until a
        // landing slower than 0.2 ends it.
        if (Mathf.Abs(jumpMoveY) < 0.2f) {
            SetObjEnable(false);
        } else {
            DoJump(jumpMoveY * -0.8f);
        }
    }

    protected override bool SubIsMoney()
    {
        return true;
    }

    protected override void SubBulletUpdate(float deltaTime)
    {
        if (mThroughTime > 0.0f) {
            mThroughTime -= deltaTime;
        }

        mRotateTime -= deltaTime;
        if (mRotateTime < 0.0f) {
            mRotateTime = ROTATE_TIME_INTERVAL * 4.0f;
        }

        // Rounds the remaining time to a step from 0 to 4: 0.35 s gives 4, 0.25 gives 3 and 0.05
        // gives 1. Odd steps show pose 0 and even steps show pose 1. Steps below 2 face left.
        int checkTime = (int)(mRotateTime / ROTATE_TIME_INTERVAL + 0.5f);

        LIST_POSE[0].SetActive(checkTime % 2 == 1);
        LIST_POSE[1].SetActive(checkTime % 2 == 0);
        
        SetLeftFlg(checkTime < 2);
    }

    protected override void SubDoHitReaction()
    {
        SetObjEnable(false);
    }

    public void Pop(BaseUnit user, float posX, float posY, float powerX, float powerY)
    {
        InitBullet(user);

        SetPosX(posX);
        SetPosY(posY);
        DoWalk(powerX);
        DoJump(powerY);
        mThroughTime = THROUGH_TIME;
    }
}
