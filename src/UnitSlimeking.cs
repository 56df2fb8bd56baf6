/*
 * Controls a unit whose upward attack steps through three poses as its vertical motion falls, and
 * whose grounded downward attack drops slime balls from a pool of two. SubUnitUpdate advances the
 * upward-attack poses and updates the balls, and SubDoDeathAction disables them. Friction uses a
 * fixed 3.5 instead of the base charging value. The CPU routine scales its timings by 0.7 while
 * airborne.
 */
using UnityEngine;
using System.Collections.Generic;
public class UnitSlimeking : BaseUnit
{
    private const float JUMP_POWER = 1.4f;
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BR = 13;
    private const int PIC_IDX_ATK_B = 14;
    /// <summary>
    /// These two poses are set by SubUnitUpdate or the airborne downward move, never as the first
    /// pose of a sling direction.
    /// </summary>
    private const int PIC_IDX_JUMP_STOP = 15;
    private const int PIC_IDX_JUMP_DOWN = 16;
    private const int MAX_SLIME_BALL_NUM = 2;

    public GameObject PREFAB_SLIME_BALL;
    private List<BulletSlimeBall> mSlimeBallList;

    protected override void SubInitUnit()
    {
    }

    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.SLIMEKING;
    }

    protected override float SubGetGravityRatio()
    {
        return 0.8f;
    }

    protected override void SubUnitUpdate(float deltaTime)
    {
        // The checks chain across frames. ATK_T stays at moveY 0.7 and becomes JUMP_STOP at 0.5,
        // and JUMP_STOP becomes JUMP_DOWN only once moveY falls below -0.6.
        switch (GetPicIndex()) {
            case PIC_IDX_ATK_T :
                if (0.6f > GetJumpMoveY())
                {
                    ChangePic(PIC_IDX_JUMP_STOP);
                }
                break;
            case PIC_IDX_JUMP_STOP :
                if (-0.6f > GetJumpMoveY())
                {
                    ChangePic(PIC_IDX_JUMP_DOWN);
                }
                break;
        }
        if (null != mSlimeBallList)
        {
            foreach (BulletSlimeBall bullet  in mSlimeBallList)
            {
                bullet.UpdateObj(deltaTime);
            }
        }
    }
    
    protected override int SubGetNowBodyPower()
    {
        switch (GetPicIndex())
        {
            case POSE_IDX_DAMAGE :
                return 0;
        }
        return GetParam().mAttackPower;
    }
    
    protected override EffectId.ID SubGetNowAttackEffect()
    {
        return EffectId.ID.PUNCH;
    }

    protected override SoundId.ID SubGetNowAttackSound()
    {
        return SoundId.ID.SE_BLOW;
    }

    protected override void SubDoDeathAction()
    {
        if (null != mSlimeBallList)
        {
            foreach (BulletSlimeBall bullet  in mSlimeBallList)
            {
                bullet.SetObjEnable(false);
            }
        }
    }

    protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
    {
        SetLeftFlg(0f > powerX);
        switch (dir)
        {
            case SlingDirectionId.ID.TOP :
                // The sound plays only when DoUnitJump succeeds, while the pose changes either
                // way.
                if (DoUnitJump(powerY * JUMP_POWER))
                {
                    DoWalk(powerX * 1f);
                    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_PUYON);
                }
                ChangePic(PIC_IDX_ATK_T);
                break;
            case SlingDirectionId.ID.TOP_RIGHT :
                if (DoUnitJump(powerY * JUMP_POWER * 1.2f))
                {
                    DoWalk(powerX * 1.2f);
                    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_PUYON);
                }
                ChangePic(PIC_IDX_ATK_TR);
                break;
            case SlingDirectionId.ID.RIGHT :
                // The side dash adds a fixed push in the facing direction: 0.2 in the air, 0.5 on
                // the ground. Facing left on the ground with powerX -0.4, the walk is -0.6 - 0.5 =
                // -1.1.
                if (IsJumping())
                {
                    DoWalk(powerX * 0.9f + 0.2f * (IsLeft() ? -1 : 1));
                }
                else
                {
                    DoWalk(powerX * 1.5f + 0.5f * (IsLeft() ? -1 : 1));
                }
                ChangePic(PIC_IDX_ATK_R);
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_BLOW);
                break;
            case SlingDirectionId.ID.BOTTOM_RIGHT :
                // In the air, the diagonal-down move reuses the sideways pose with a 0.5 push and
                // a 1.2 × powerY jump.
                if (IsJumping())
                {
                    ChangePic(PIC_IDX_ATK_R);
                    DoWalk(powerX * 0.9f + 0.5f * (IsLeft() ? -1 : 1));
                    DoJump(powerY * 1.2f);
                    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_BLOW);
                }
                else
                {
                    DoWalk(powerX * 2f + 0.8f * (IsLeft() ? -1 : 1));
                    ChangePic(PIC_IDX_ATK_BR);
                    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SWING);
                }
                break;
            case SlingDirectionId.ID.BOTTOM :
                if (IsJumping())
                {
                    // The airborne downward move sets no walk, uses a jump of 1.5 × powerY minus
                    // 0.25, and switches to the falling pose.
                    ChangePic(PIC_IDX_JUMP_DOWN);
                    DoWalk(0f);
                    DoJump(powerY * 1.5f - 0.25f);
                    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SWING);
                }
                else
                {
                    // IsAblePutSlimeBall only shows that one ball is free. If just one is, the
                    // second PutSlimeBall finds none and returns false, so a single ball is
                    // placed. The balls sit 0.08 to either side and get opposite horizontal powers
                    // of ±powerY.
                    if (IsAblePutSlimeBall())
                    {
                        DoJump(powerY * JUMP_POWER * -0.5f);
                        DoWalk(0f);
                        ChangePic(PIC_IDX_ATK_B);
                        PutSlimeBall(GetPosX() + 0.08f, GetPosY(), powerY * -1f);
                        PutSlimeBall(GetPosX() - 0.08f, GetPosY(), powerY * 1f);
                        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_PUYON);
                    }
                    else
                    {
                        // With no free ball, the move becomes a hop in the upward pose with a jump
                        // of -0.25 × powerY + 0.25.
                        DoJump(powerY * -0.25f + 0.25f);
                        DoWalk(powerX * 1f);
                        ChangePic(PIC_IDX_ATK_T);
                        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_PUYON);
                    }
                }
                break;
        }
    }

    protected override float SubGetLandFriction()
    {
        // Charging and unlisted poses use a fixed 3.5.
        if (IsCharging())
        {
            return 3.5f;
        }
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_TR :
                return 20f;
            case PIC_IDX_ATK_R :
                return 5f;
            case PIC_IDX_ATK_BR :
                return 3f;
        }
        return 3.5f;
    }
    
    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        // Airborne timings are cut to 70%, so a wait draw of 1.0 becomes 0.7.
        float timeBase = IsJumping() ? 0.7f : 1f;
        if (IsAbleNextCpuCharge())
        {
            // On the ground with a free ball, draws below 0.75 charge at -90 with power drawn from
            // 0.5..1.
            if ((0.75f > RandomManager.Instance.GetRand()) && !IsJumping() && IsAblePutSlimeBall())
            {
                ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), -90f, RandomManager.Instance.GetFloatRand(0.5f, 1f));
            }
            else
            {
                float enemyDeg = GetEnemyPosDeg(enemy);
                // When the enemy is at exactly the same height, the angle is replaced by a random
                // one: 100..160 when facing left, 20..80 otherwise.
                if (enemy.GetPosY() == GetPosY())
                {
                    enemyDeg = IsLeft() ? RandomManager.Instance.GetFloatRand(100f, 160f) : RandomManager.Instance.GetFloatRand(20f, 80f);
                }
                ChargeStart(RandomManager.Instance.GetFloatRand(0.1f, 0.4f) * timeBase, enemyDeg, 1f);
            }
        }
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 1.2f) * timeBase);
    }

    private bool IsAblePutSlimeBall()
    {
        return (null != GetSlimeBall());
    }

    private bool PutSlimeBall(float posX, float posY, float powerX)
    {
        BulletSlimeBall slimeBall = GetSlimeBall();
        if (null != slimeBall)
        {
            slimeBall.Put(this, posX, posY, powerX);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds the two-ball pool on the first call, then returns the first disabled ball, or null
    /// when both are enabled.
    /// </summary>
    private BulletSlimeBall GetSlimeBall()
    {
        if (null == mSlimeBallList)
        {
            mSlimeBallList = new List<BulletSlimeBall>();
            for (int i = 0; i < (MAX_SLIME_BALL_NUM); i++)
            {
                GameObject o = GameObject.Instantiate(PREFAB_SLIME_BALL, Vector3.zero, Quaternion.identity);
                o.transform.SetParent(transform);
                MyGameobjectUtil.SetLocalPositionXY(o, 0, 0);
                BulletSlimeBall bullet = o.GetComponent<BulletSlimeBall>();
                bullet.SetObjEnable(false);
                mSlimeBallList.Add(bullet);
            }
        }
        foreach (BulletSlimeBall bullet  in mSlimeBallList)
        {
            if (!bullet.IsObjEnable())
            {
                return bullet;
            }
        }
        return null;
    }
}
