/*
 * Controls a unit with gravity fixed at 1.1 and mostly melee moves, plus a bone throw on the upper
 * diagonal drawn from a pool of two. GetBone builds the pool lazily, SubUnitUpdate updates it each
 * frame, and SubDoDeathAction disables it. The pose set in SubDoAttack decides body damage, hit
 * effect, sound and friction. The CPU routine picks a move from the enemy's angle and distance.
 */
using UnityEngine;
using System.Collections.Generic;
public class UnitSkullknight : BaseUnit
{
    private const float JUMP_POWER = 1.5f;
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BR = 13;
    /// <summary>
    /// The downward attack has two poses: 14 when started in the air, 15 when started on the
    /// ground.
    /// </summary>
    private const int PIC_IDX_ATK_JB = 14;
    private const int PIC_IDX_ATK_LB = 15;
    /// <summary>
    /// Two bones may be out at once. A third throw must wait until one is disabled.
    /// </summary>
    private const int MAX_BONE_NUM = 2;

    public GameObject PREFAB_BONE;
    private List<BulletBone> mBoneList;

    protected override void SubInitUnit()
    {
    }

    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.SKULLKNIGHT;
    }

    protected override float SubGetGravityRatio()
    {
        return 1.1f;
    }

    protected override void SubUnitUpdate(float deltaTime)
    {
        if (null != mBoneList)
        {
            foreach (BulletBone bullet  in mBoneList)
            {
                bullet.UpdateObj(deltaTime);
            }
        }
    }

    /// <summary>
    /// Body damage depends on pose and is truncated toward zero. With attack power 11, the
    /// diagonal-down lunge gives (int)8.8 = 8 and the ground downward attack gives (int)13.2 = 13.
    /// </summary>
    protected override int SubGetNowBodyPower()
    {
        switch (GetPicIndex())
        {
            case POSE_IDX_DAMAGE :
                return 0;
            case PIC_IDX_ATK_BR :
                return (int)(0.8f * GetParam().mAttackPower);
            case PIC_IDX_ATK_LB :
                return (int)(1.2f * GetParam().mAttackPower);
        }
        return GetParam().mAttackPower;
    }

    /// <summary>
    /// The two diagonal poses count as blows. All other pictures report a slash, matching the sound
    /// choice below.
    /// </summary>
    protected override EffectId.ID SubGetNowAttackEffect()
    {
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_TR :
            case PIC_IDX_ATK_BR :
                return EffectId.ID.PUNCH;
        }
        return EffectId.ID.SLASH;
    }

    protected override SoundId.ID SubGetNowAttackSound()
    {
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_TR :
            case PIC_IDX_ATK_BR :
                return SoundId.ID.SE_BLOW;
        }
        return SoundId.ID.SE_SLASH;
    }

    protected override void SubDoDeathAction()
    {
        if (null != mBoneList)
        {
            foreach (BulletBone bullet  in mBoneList)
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
                if (DoUnitJump(powerY * JUMP_POWER))
                {
                    DoWalk(powerX * 0.5f);
                }
                ChangePic(PIC_IDX_ATK_T);
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
                break;
            case SlingDirectionId.ID.TOP_RIGHT :
                ChangePic(PIC_IDX_ATK_TR);
                // With a free bone, it is thrown from 0.08 ahead and 0.06 up with the raw sling
                // power, then DoJump and DoWalk apply the half jump and small walk
                // unconditionally. Without a bone, the half jump goes through DoUnitJump and the
                // walk follows only on success.
                if (IsAbleShootBone())
                {
                    ShootBone(GetPosX() + 0.08f * (IsLeft() ? -1 : 1), GetPosY() + 0.06f, powerX, powerY);
                    DoJump(powerY * JUMP_POWER * 0.5f);
                    DoWalk(powerX * 0.1f);
                }
                else
                {
                    if (DoUnitJump(powerY * JUMP_POWER * 0.5f))
                    {
                        DoWalk(powerX * 0.1f);
                    }
                }
                break;
            case SlingDirectionId.ID.RIGHT :
                // JUMP_POWER (1.5) also serves as the ground dash multiplier. In the air the
                // multiplier is 1.25.
                DoWalk(powerX * (IsJumping() ? 1.25f : JUMP_POWER));
                ChangePic(PIC_IDX_ATK_R);
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_M);
                break;
            case SlingDirectionId.ID.BOTTOM_RIGHT :
                if (IsJumping())
                {
                    DoWalk(powerX * 1f);
                }
                else
                {
                    // A grounded lunge doubles powerX and adds 0.5 in the facing direction. Facing
                    // right with powerX 0.3, the walk is 1.1.
                    DoWalk(powerX * 2f + 0.5f * (IsLeft() ? -1 : 1));
                }
                ChangePic(PIC_IDX_ATK_BR);
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_BLOW);
                break;
            case SlingDirectionId.ID.BOTTOM :
                // In the air, the downward move has no walk and a jump of 1.5 × powerY. On the
                // ground it walks with powerX and jumps with -1.05 × powerY, in the 1.2× damage
                // pose.
                if (IsJumping())
                {
                    ChangePic(PIC_IDX_ATK_JB);
                    DoWalk(0f);
                    DoJump(powerY * JUMP_POWER);
                    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_M);
                }
                else
                {
                    ChangePic(PIC_IDX_ATK_LB);
                    DoWalk(powerX);
                    DoJump(powerY * JUMP_POWER * -0.7f);
                    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_L);
                }
                break;
        }
    }

    protected override float SubGetLandFriction()
    {
        if (IsCharging())
        {
            return CHARGING_LAND_FRICTION;
        }
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_TR :
                return 20f;
            case PIC_IDX_ATK_R :
                return 5f;
            case PIC_IDX_ATK_BR :
                return 4f;
        }
        return CHARGING_LAND_FRICTION;
    }
    
    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        if (IsAbleNextCpuCharge())
        {
            float enemyDeg = GetEnemyPosDeg(enemy);
            float enemyDist = GetEnemyDistance(enemy);
            // An enemy angle strictly between 30 and 150 with distance under 0.1 triggers a short
            // charge at -90 tilted by 2 degrees. The charge is skipped while the ground downward
            // pose is already showing.
            if ((30f < enemyDeg) && (150f > enemyDeg) && (0.1f > enemyDist))
            {
                if (PIC_IDX_ATK_LB != GetPicIndex())
                {
                    ChargeStart(0.1f, -90f + 2f * (IsLeft() ? 1 : -1), 1f);
                }
            }
            else if (0.5f < enemyDist)
            {
                if (!IsAttacking())
                {
                    SetLeftFlg(enemy.GetPosX() < GetPosX());
                    if (IsAbleShootBone() && (0.7f > RandomManager.Instance.GetRand()))
                    {
                        ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.4f), IsLeft() ? 135f : 45f, RandomManager.Instance.GetFloatRand(0.6f, 1f));
                    }
                    else
                    {
                        ChargeStart(0.1f, IsLeft() ? -135f : -45f, 1f);
                    }
                }
            }
            else
            {
                if (!IsAttacking())
                {
                    ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), enemyDeg, 1f);
                }
            }
        }
        // The wait is a fixed 0.2 rather than a random draw.
        SetCpuWaitTime(0.2f);
    }

    /// <summary>
    /// Calls GetBone, so the first check also creates the pool.
    /// </summary>
    private bool IsAbleShootBone()
    {
        return (null != GetBone());
    }
    
    private bool ShootBone(float posX, float posY, float powerX, float powerY)
    {
        BulletBone bone = GetBone();
        if (null != bone)
        {
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_THROW_LIGHT);
            bone.Shoot(this, posX, posY, powerX, powerY);
            return true;
        }
        return false;
    }

    private BulletBone GetBone()
    {
        if (null == mBoneList)
        {
            mBoneList = new List<BulletBone>();
            for (int i = 0; i < (MAX_BONE_NUM); i++)
            {
                GameObject o = GameObject.Instantiate(PREFAB_BONE, Vector3.zero, Quaternion.identity);
                o.transform.SetParent(transform);
                MyGameobjectUtil.SetLocalPositionXY(o, 0, 0);
                BulletBone bullet = o.GetComponent<BulletBone>();
                bullet.SetObjEnable(false);
                mBoneList.Add(bullet);
            }
        }
        // Returns the first disabled bone, or null when both are enabled.
        foreach (BulletBone bullet  in mBoneList)
        {
            if (!bullet.IsObjEnable())
            {
                return bullet;
            }
        }
        return null;
    }
}
