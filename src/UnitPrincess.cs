/*
 * Controls a unit with no projectiles. Each sling direction only changes pose, movement and the
 * shared SE_BA sound, and several directions reverse their push when started in the air.
 * SubGetGravityRatio lowers gravity during most attack poses. The CPU routine closes distance when
 * the enemy is far, and otherwise aims at the enemy with random variation.
 */
using UnityEngine;
public class UnitPrincess : BaseUnit
{
    private const float JUMP_POWER = 1.5f;
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BR = 13;
    private const int PIC_IDX_ATK_B = 14;

    protected override void SubInitUnit()
    {
    }

    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.PRINCESS;
    }

    /// <summary>
    /// Gravity is scaled by pose: 0.3 in the upward attack, 0.2 in the downward one, 0.7 in both
    /// diagonals, and 1 otherwise, including the sideways attack.
    /// </summary>
    protected override float SubGetGravityRatio()
    {
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_T :
                return 0.3f;
            case PIC_IDX_ATK_TR :
                return 0.7f;
            case PIC_IDX_ATK_BR :
                return 0.7f;
            case PIC_IDX_ATK_B :
                return 0.2f;
        }
        return 1f;
    }

    protected override void SubUnitUpdate(float deltaTime)
    {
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

    protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
    {
        // Facing follows the sign of powerX before any move, so a zero powerX faces right.
        SetLeftFlg(0f > powerX);
        switch (dir)
        {
            case SlingDirectionId.ID.TOP :
                // An airborne jump uses 1.5 × 0.3 = 0.45 of powerY, and a grounded one uses 1.5 ×
                // 0.7 = 1.05.
                if (DoUnitJump(powerY * JUMP_POWER * (IsJumping() ? 0.3f : 0.7f)))
                {
                    DoWalk(powerX * 0.5f);
                }
                ChangePic(PIC_IDX_ATK_T);
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BA);
                break;
            case SlingDirectionId.ID.TOP_RIGHT :
                // In the air, the diagonal reverses both the walk (-1.2 ×) and the jump (-1.05 ×).
                // On the ground it uses 1 × and 1.5 ×.
                DoWalk(powerX * (IsJumping() ? -1.2f : 1f));
                DoJump(powerY * JUMP_POWER * (IsJumping() ? -0.7f : 1f));
                ChangePic(PIC_IDX_ATK_TR);
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BA);
                break;
            case SlingDirectionId.ID.RIGHT :
                // The ground dash is doubled and the air dash reversed. A zero jump is requested
                // either way.
                DoWalk(powerX * (IsJumping() ? -1f : 2f));
                DoJump(0f);
                ChangePic(PIC_IDX_ATK_R);
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BA);
                break;
            case SlingDirectionId.ID.BOTTOM_RIGHT :
                ChangePic(PIC_IDX_ATK_BR);
                // If DoUnitJump rejects the -1.8 × powerY jump, a weaker -0.6 × jump and -0.4 ×
                // walk are applied instead.
                if (DoUnitJump(powerY * JUMP_POWER * -1.2f))
                {
                    DoWalk(powerX * -1f);
                }
                else
                {
                    DoJump(powerY * JUMP_POWER * -0.4f);
                    DoWalk(powerX * -0.4f);
                }
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BA);
                break;
            case SlingDirectionId.ID.BOTTOM :
                ChangePic(PIC_IDX_ATK_B);
                // In the air, the downward move requests a zero jump. On the ground it uses -0.75
                // × powerY.
                if (IsJumping())
                {
                    DoJump(0f);
                }
                else
                {
                    DoJump(powerY * JUMP_POWER * -0.5f);
                }
                DoWalk(0f);
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BA);
                break;
        }
    }

    /// <summary>
    /// Only the three listed poses change friction. Charging and all other poses use
    /// CHARGING_LAND_FRICTION.
    /// </summary>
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
                return 6f;
            case PIC_IDX_ATK_BR :
                return 20f;
        }
        return CHARGING_LAND_FRICTION;
    }
    
    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        if (IsAbleNextCpuCharge())
        {
            float enemyDeg = GetEnemyPosDeg(enemy);
            // Beyond distance 0.65, the unit first faces the enemy. In the air it then flips its
            // facing and picks 135 or 45 from the new facing: with the enemy to its left, it ends
            // facing right with angle 45. On the ground it uses 180 or 0 along its facing. Closer
            // in, the 60% random variation applies.
            if (0.65f < GetEnemyDistance(enemy))
            {
                SetLeftFlg(enemy.GetPosX() < GetPosX());
                if (IsJumping())
                {
                    SetLeftFlg(!IsLeft());
                    enemyDeg = IsLeft() ? 135f : 45f;
                }
                else
                {
                    enemyDeg = IsLeft() ? 180f : 0f;
                }
            }
            else if (0.6f > RandomManager.Instance.GetRand())
            {
                if ((180f >= enemyDeg) && (120f < enemyDeg))
                {
                    enemyDeg -= RandomManager.Instance.GetRand() * 60f;
                }
                else if ((0f <= enemyDeg) && (60f > enemyDeg))
                {
                    enemyDeg += RandomManager.Instance.GetRand() * 60f;
                }
                else if ((0f > enemyDeg) && (0.5f < RandomManager.Instance.GetRand()))
                {
                    enemyDeg = RandomManager.Instance.GetFloatRand(-180f, 180f);
                }
            }
            ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), enemyDeg, 1f);
        }
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.7f));
    }
}
