/*
 * Gives the swordsman its attack moves and CPU behaviour on top of BaseUnit. SubDoAttack sets
 * facing, movement and an attack picture for each sling direction. Update, gravity, friction and
 * landing then react to whichever picture is showing: rolling pictures cycle and fall slower, the
 * top-right slash turns over near its peak, and airborne slashes fold into the spin on landing.
 * The CPU routine picks a charge angle from distance and chance.
 */
using UnityEngine;

public class UnitSwordsman : BaseUnit
{
    //----------------------------------------
    // 定数

    // 空中で使った時に私のジャンプ力を基準に乗算する比率
    private const float JUMP_POWER = 1.5f;
    // 回転斬りの画像Index変更間隔(領域切り替わり初回は別)
    private const float ROLLING_INTERVAL = 0.025f;
    //画像Index対応表 Tは Top, Rは Right, Bは Bottomの略
    private const int PIC_IDX_ATK_T = 10; // 真上を攻撃
    private const int PIC_IDX_ATK_TR1 = 11; // 右上からスロー中
    private const int PIC_IDX_ATK_TR2 = 12; // 右から斬りつけ
    private const int PIC_IDX_ATK_R = 13; // 右回転斬り
    private const int PIC_IDX_ATK_BR1 = 14; // 右から落とし1
    private const int PIC_IDX_ATK_BR2 = 15; // 右から落とし2
    /// <summary>
    /// Rolling uses four consecutive pictures, 16 to 19, and update, gravity and friction all test
    /// this range.
    /// </summary>
    private const int PIC_IDX_ATK_B1 = 16; // 回転の先頭画像(ここから4枚)
    //----------------------------------------
    // フィールド

    // 回転中の前フレームからの経過時間
    private float mRollingCount = ROLLING_INTERVAL;

    //----------------------------------------
    //

    // 継承先の初期化
    protected override void SubInitUnit()
    {

    }
    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.SWORDSMAN;
    }

    // 継承先の更新
    protected override void SubUnitUpdate(float deltaTime)
    {
        int picIndex = GetPicIndex(); 

        // ここちょっと特殊な処理
        if((PIC_IDX_ATK_B1 <= picIndex) && (picIndex < (PIC_IDX_ATK_B1 + 4)))
        {
            // Every 0.025 s of rolling advances the picture 16→17→18→19 and then wraps back to 16.
            mRollingCount -= deltaTime;
            if(mRollingCount <= 0)
            {
                mRollingCount = ROLLING_INTERVAL;
                int picRelativeIndex = picIndex - PIC_IDX_ATK_B1;

                if(picRelativeIndex == 0)
                {
                    ChangePic(PIC_IDX_ATK_B1 + 1);
                }
                else if(picRelativeIndex == 1)
                {
                    ChangePic(PIC_IDX_ATK_B1 + 2);
                }
                else if(picRelativeIndex == 2)
                {
                    ChangePic(PIC_IDX_ATK_B1 + 3);
                }
                else
                {
                    ChangePic(PIC_IDX_ATK_B1);
                }
            }
        }

        // もし右上攻撃中かつ浮いている最高点を過ぎたら、画像を切り替える
        if(picIndex == PIC_IDX_ATK_TR1)
        {
            // The rising top-right picture switches to the slash picture once GetJumpMoveY falls
            // below 0.1.
            if(GetJumpMoveY() < 0.1f)
            {
                ChangePic(PIC_IDX_ATK_TR2);
            }
        }
    }

    // 継承先の「重力係数」
    protected override float SubGetGravityRatio()
    {
        int picIndex = GetPicIndex();
        if((PIC_IDX_ATK_B1 <= picIndex) && (picIndex < (PIC_IDX_ATK_B1 + 4)))
        {
            // Rolling pictures fall under 60% gravity; every other picture uses full gravity.
            return 0.6f;
        }

        return 1.0f;
    }

    // 継承先の「体当たりの攻撃力」
    protected override int SubGetNowBodyPower()
    {
        int picIndex = GetPicIndex();
        // The damage pose deals no body damage; every other picture deals the full mAttackPower.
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
        // Facing follows the sign of powerX. The small move-slash sound is the default, and
        // stronger cases replace it before it plays at the end.
        SoundId.ID soundId = SoundId.ID.SE_MOVE_SLASH_S;

        switch(dir)
        {
        case SlingDirectionId.ID.TOP: // 上
            // Horizontal movement is added only when DoUnitJump reports success. The jump uses
            // 1.5× powerY.
            if(DoUnitJump(powerY * JUMP_POWER))
            {
                DoWalk(powerX * 0.5f);
            }
            ChangePic(PIC_IDX_ATK_T);
            break;
        case SlingDirectionId.ID.TOP_RIGHT: // 右上
            // 1.5 × 1.1 gives 1.65× powerY, with 1.25× powerX if the jump succeeds.
            if(DoUnitJump(powerY * JUMP_POWER * 1.1f))
            {
                DoWalk(powerX * 1.25f);
            }
            ChangePic(PIC_IDX_ATK_TR1);
            soundId = SoundId.ID.SE_MOVE_SLASH_M;
            break;
        case SlingDirectionId.ID.RIGHT: // ジャンプ中 = 右
            // Airborne, it slides at 1.2× into the side slash. On the ground, it slides at 1.6×
            // into the spin with the medium sound.
            if(IsJumping())
            {
                DoWalk(powerX * 1.2f);
                ChangePic(PIC_IDX_ATK_TR2);
            }
            else
            {
                DoWalk(powerX * 1.6f);
                ChangePic(PIC_IDX_ATK_R);
                soundId = SoundId.ID.SE_MOVE_SLASH_M;
            }
            break;
        case SlingDirectionId.ID.BOTTOM_RIGHT: // 右下 = ジャンプしながら攻撃
            if (IsJumping())
            {
                ChangePic(PIC_IDX_ATK_BR1);
                DoWalk(powerX * 2.0f);
                DoJump(powerY * 1.2f);
                soundId = SoundId.ID.SE_MOVE_SLASH_M;
            }
            else
            {
                DoWalk(powerX * JUMP_POWER);
                // On the ground the vertical power is inverted: 1.5 × −1 gives −1.5× powerY.
                // DoUnitJump's result is ignored here.
                DoUnitJump(powerY * JUMP_POWER * -1.0f);
                ChangePic(PIC_IDX_ATK_BR2);
            }
            break;
        case SlingDirectionId.ID.BOTTOM: // 下
            if(IsJumping())
            {
                DoWalk(powerX); // 浮いてる時に下側を攻撃するとその場でストンと落ちる
                DoJump(powerY * JUMP_POWER * 1.0f);
            }
            else
            {
                DoWalk(powerX * JUMP_POWER);
                // On the ground 1.5 × −0.45 gives −0.675× powerY with the large slash sound. Both
                // branches end on the first rolling picture.
                DoJump(powerY * JUMP_POWER * -0.45f);
                soundId = SoundId.ID.SE_MOVE_SLASH_L;
            }
            ChangePic(PIC_IDX_ATK_B1);
            break;
        }
        // 攻撃エフェクトは普通の攻撃と同じで good

        // SEは移動斬りなのでこっち
        AudioManager.Instance.PlayOneShotSe(soundId);
    }

    // 継承先の着地時の処理
    protected override void SubLanding(float jumpMoveY)
    {
        // Base landing runs first. The side slash and both downward slash pictures then become the
        // spin picture.
        base.SubLanding(jumpMoveY);

        // 着地と同時に攻撃が引っ込むように注意
        int picIndex = GetPicIndex();
        switch(picIndex)
        {
        case PIC_IDX_ATK_TR2: // 右から切りつけ
        case PIC_IDX_ATK_BR1: // 右から下に攻撃しながら飛ぶ
        case PIC_IDX_ATK_BR2: // 右から落とし2
            ChangePic(PIC_IDX_ATK_R);
            break;
        }
    }

    // 継承先の着地時の摩擦力
    protected override float SubGetLandFriction()
    {
        if(IsCharging())
        {
            // Charging, and any picture that is neither spinning nor rolling, use the shared
            // charging friction.
            return CHARGING_LAND_FRICTION;
        }

        int picIndex = GetPicIndex();
        if(picIndex == PIC_IDX_ATK_R)
        {
            // For comparison, rolling pictures use 1.0.
            return 3.0f; // 回転中は素早く止まる
        }
        if((PIC_IDX_ATK_B1 <= picIndex) && (picIndex < (PIC_IDX_ATK_B1 + 4)))
        {
            return 1.0f; // ころころしている時はコロコロ止まる
        }
        return CHARGING_LAND_FRICTION;
    }

    // 継承先のCPU時の魔力移動後の処理
    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        // 次にチャージ可能になるまで移動しないようにする
        if(IsAbleNextCpuCharge())
        {
            // Each random test below draws a fresh value, and only after the other conditions in
            // its branch pass.
            float enemyDistance = GetEnemyDistance(enemy);

            // もし攻撃中でランダム値がこの数値以下になっていたら、空中にいる限りは攻撃を変更しないでおく
            if(IsAttacking() && (RandomManager.Instance.GetRand() < 0.5f))
            {
            }
            // もしジャンプ中でなく、敵との距離が近くてランダム値がこの数値以下になっていたら
            else if(!IsJumping() && (enemyDistance < 0.3f) && (RandomManager.Instance.GetRand() < 0.4f))
            {
                // Close and grounded: it faces the enemy and aims at −110 degrees when facing left
                // or −70 when facing right.
                DoLookEnemy(enemy);
                ChargeStart(0.2f, -90.0f + (IsLeft() ? -20 : +20), 0.9f);
            }
            // もし敵との距離が離れててランダム値がこの数値以下になっていたら
            else if((enemyDistance > 0.5f) && (RandomManager.Instance.GetRand() < 0.5f))
            {
                // Far away: it aims at 140 degrees when facing left or 40 when facing right.
                DoLookEnemy(enemy);
                ChargeStart(0.3f, 90.0f + (IsLeft() ? +50 : -50), 1.0f);
            }
            else
            {
                // Otherwise it aims straight at the enemy with a random first argument between 0.2
                // and 0.4.
                ChargeStart(
                    RandomManager.Instance.GetFloatRand(0.2f, 0.4f),
                    GetEnemyPosDeg(enemy),
                    1.0f
                );
            }
        }

        // 次の実行までの時間をランダムに
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.2f, 0.5f));
    }
}
