/*
 * Gives the warrior its attack moves, friction and CPU aiming on top of BaseUnit. SubDoAttack
 * plays a swing sound, sets facing from powerX and moves the unit according to the sling
 * direction. SubGetLandFriction then reads the showing picture to decide how fast a landed attack
 * stops. The CPU routine aims at the enemy, randomly widening the angle.
 */
using UnityEngine;

public class UnitWarrior : BaseUnit
{
    //----------------------------------------
    // 定数

    // 空中で使った時に私のジャンプ力を基準に乗算する比率
    private const float JUMP_POWER = 1.6f;

    //画像Index対応表 Tは Top, Rは Right, Bは Bottomの略
    private const int PIC_IDX_ATK_T = 10; // 真上を攻撃
    private const int PIC_IDX_ATK_TR = 11; // 右上を攻撃
    private const int PIC_IDX_ATK_R = 12; // 右を攻撃
    private const int PIC_IDX_ATK_BR = 13; // 右下を攻撃
    private const int PIC_IDX_ATK_B = 14; // 下を攻撃

    //----------------------------------------
    // 

    // 継承先の初期化
    protected override void SubInitUnit()
    {
        
    }

    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.WARRIOR;
    }

    // 継承先の「重力係数」
    protected override float SubGetGravityRatio()
    {
        // The warrior always falls at 1.1× gravity, whatever picture shows.
        return 1.1f;
    }

    // 継承先の更新
    protected override void SubUnitUpdate(float deltaTime)
    {
    }

    // 継承先の「体当たりの攻撃力」
    protected override int SubGetNowBodyPower()
    {
        int picIndex = GetPicIndex();
        // The damage pose deals no body damage, the same rule the swordsman uses.
        if(picIndex == POSE_IDX_DAMAGE)
        {
            return 0;
        }
        return GetParam().mAttackPower;
    }

    // 継承先の「体当たりの攻撃エフェクト」
    protected override EffectId.ID SubGetNowAttackEffect()
    {
        return EffectId.ID.SLASH;
    }

    // 継承先の「体当たりの攻撃SE」
    protected override SoundId.ID SubGetNowAttackSound()
    {
        return SoundId.ID.SE_SLASH;
    }

    // 継承先の攻撃時の処理(上下左右斜め方向, ジャンプ角に対しての横移動力率, ジャンプ角に対しての縦移動力率)
    protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
    {
        // 向きも調整しておく
        SetLeftFlg(powerX < 0.0f);

        // The swing sound plays for every direction, before any movement.
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SWING);

        switch(dir)
        {
        case SlingDirectionId.ID.TOP: // 上
            // Walking is added only if DoUnitJump succeeds, and the jump uses 1.6× powerY.
            if(DoUnitJump(powerY * JUMP_POWER))
            {
                DoWalk(powerX * 0.5f);
            }
            ChangePic(PIC_IDX_ATK_T);
            break;
        case SlingDirectionId.ID.TOP_RIGHT: // 右上
            // 1.6 × 1.2 gives 1.92× powerY. The final picture is the top-right one on both paths.
            if(DoUnitJump(powerY * JUMP_POWER * 1.2f))
            {
                DoWalk(powerX * 1.0f);
            }
            else // もし既に飛んでる状態だったらここに
            {
                DoWalk(powerX * (IsJumping() ? 1.0f : JUMP_POWER));
                ChangePic(PIC_IDX_ATK_R);
            }
            ChangePic(PIC_IDX_ATK_TR);
            break;
        case SlingDirectionId.ID.RIGHT: // ジャンプ中 = 右
            // Horizontal power is 1.0× in the air and 1.6× on the ground.
            DoWalk(powerX * (IsJumping() ? 1.0f : JUMP_POWER));
            ChangePic(PIC_IDX_ATK_R);
            break;
        case SlingDirectionId.ID.BOTTOM_RIGHT: // 右下
            if (IsJumping())
            {
                ChangePic(PIC_IDX_ATK_BR);
                DoWalk(powerX * 2.0f);
                DoJump(powerY * 1.2f);
            }
            else
            {
                ChangePic(PIC_IDX_ATK_BR);
                // On the ground both components are inverted, giving −1.2× powerX and −1.4×
                // powerY.
                DoWalk(powerX * -1.2f);
                DoJump(powerY * -1.4f);
            }
            break;
        case SlingDirectionId.ID.BOTTOM: // 下
            if(IsJumping())
            {
                ChangePic(PIC_IDX_ATK_B);
                // The airborne down attack cancels horizontal movement and doubles powerY.
                DoWalk(0.0f); // 浮いてる時に下側を攻撃するとその場でストンと落ちる
                DoJump(powerY * 2.0f);
            }
            else
            {
                ChangePic(PIC_IDX_ATK_B);
                DoWalk(powerX);
                // On the ground it keeps powerX and inverts powerY at −1.5×.
                DoJump(powerY * -1.5f);
            }
            break;
        }
    }

    // 継承先の地面についてから摩擦力を返す
    protected override float SubGetLandFriction()
    {
        if(IsCharging())
        {
            return CHARGING_LAND_FRICTION;
        }

        // Landing in the top-right or bottom-right picture stops hardest at 20, and the side
        // attack at 5. Anything else uses the shared friction.
        switch(GetPicIndex())
        {
        case PIC_IDX_ATK_TR:
            return 20.0f;
        case PIC_IDX_ATK_R:
            return 5.0f;
        case PIC_IDX_ATK_BR:
            return 20.0f;
        }

        return CHARGING_LAND_FRICTION;
    }

    // 継承先のCPU時の魔力移動後の処理
    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        // 次にチャージ可能になるまで移動しないようにする
        if(IsAbleNextCpuCharge())
        {
            // 攻撃できそうになかったらランダム攻撃してみる
            float enemyAngle = GetEnemyPosDeg(enemy);

            // With 60% chance the aim is widened. Angles above 120 up to 180 drop by up to 60,
            // angles from 0 to below 60 rise by up to 60, and negative angles get a 50% chance of
            // a fully random direction. For example, 150 with a draw of 0.5 becomes 120, and
            // angles 60–120 stay unchanged.
            if(RandomManager.Instance.GetRand() < 0.6f)
            {
                if((180 >= enemyAngle) && (enemyAngle > 120.0f))
                {
                    enemyAngle -= 60.0f * RandomManager.Instance.GetRand();
                }
                else if((0 <= enemyAngle) && (enemyAngle < 60.0f))
                {
                    enemyAngle += 60.0f * RandomManager.Instance.GetRand();
                }
                else if((enemyAngle < 0.0f) && (RandomManager.Instance.GetRand() < 0.5f))
                {
                    enemyAngle = RandomManager.Instance.GetFloatRand(-180.0f, +180.0f);
                }
            }

            // The first argument is random between 0.2 and 0.3, and the CPU wait below is set even
            // when no charge starts.
            ChargeStart(
                RandomManager.Instance.GetFloatRand(0.2f, 0.3f),
                enemyAngle,
                1.0f
            );
        }

        // 次の実行までの時間をランダムに
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.7f));
    }
}
