/*
 * Gives the knight its own sling attacks, body damage, landing friction, roll animation and CPU
 * choices by overriding the BaseUnit hooks. SubDoAttack turns a sling direction and power into
 * jumps, walks, a pose and a sound. The pose chosen there drives the other hooks: SubUnitUpdate
 * cycles the roll frames, and SubGetNowBodyPower, SubLanding and SubGetLandFriction all switch on
 * GetPicIndex. SubDoCpuAction picks a charge angle from the enemy distance and random draws, then
 * sets the next CPU wait.
 */
using UnityEngine;

/// <summary>
/// Knight: ナイト
/// </summary>
public class UnitKnight : BaseUnit
{
    /// <summary>体のPic番号</summary>
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BR = 13;
    /// <summary>
    /// First of the four roll frames, 14 to 17, that SubUnitUpdate cycles through; PIC_IDX_ATK_JBR
    /// (18) is the exclusive end of that range.
    /// </summary>
    private const int PIC_IDX_ATK_B1 = 14;
    private const int PIC_IDX_ATK_JBR = 18;
    private const int PIC_IDX_ATK_JB = 19;

    /// <summary>ジャンプ力</summary>
    private const float JUMP_POWER = 1.6f;

    /// <summary>ローリング切り替え間隔</summary>
    private const float ROLLING_INTERVAL = 0.025f;

    public float PARAM_TEST;

    /// <summary>ローリング切り替えカウント</summary>
    private float mRollingCount = ROLLING_INTERVAL;





    protected override void SubInitUnit() { }





    /// <summary>
    /// ユニットの種類を取得
    /// </summary>
    /// <returns>Unit.Type, 親子関係確認のため</returns>
    protected override UnitId.ID SubGetUnitId() { return UnitId.ID.KNIGHT; }




    /// <summary>
    /// ユニット固有の更新処理
    /// </summary>
    /// <param name="deltaTime"></param>
    protected override void SubUnitUpdate(float deltaTime)
    {
        int pIdx = GetPicIndex();

        // Only poses 14 to 17 roll. The countdown pauses outside them and keeps any leftover, so
        // the first switch after the roll starts can come before a full interval.
        if (PIC_IDX_ATK_B1 <= pIdx && pIdx < PIC_IDX_ATK_JBR)
        {
            mRollingCount -= deltaTime;
            if (mRollingCount <= 0)
            {
                // Resetting to the full interval rather than adding it back drops the overshoot.
                // At about 0.0167 s per frame the count goes 0.025, 0.0083, -0.0083, so the frame
                // changes every second update.
                mRollingCount = ROLLING_INTERVAL;

                // Offsets 0 to 2 step to the next frame and offset 3 wraps back to 14, giving the
                // cycle 14, 15, 16, 17, 14.
                int rollingIdx = pIdx - PIC_IDX_ATK_B1;

                if (rollingIdx == 0)
                {
                    ChangePic(PIC_IDX_ATK_B1 + 1);
                }
                else if (rollingIdx == 1)
                {
                    ChangePic(PIC_IDX_ATK_B1 + 2);
                }
                else if (rollingIdx == 2)
                {
                    ChangePic(PIC_IDX_ATK_B1 + 3);
                }
                else
                {
                    ChangePic(PIC_IDX_ATK_B1);
                }
            }
        }


    }



    /// <summary>
    /// 現在の体力を取得
    /// </summary>
    /// <returns>攻撃力(小数点以下切捨)</returns>
    protected override int SubGetNowBodyPower()
    {
        switch (GetPicIndex())
        {
            // The damage pose deals no body damage.
            case POSE_IDX_DAMAGE: return 0;
            // The airborne bottom pose hits 1.4 times harder, truncated toward zero: attack power
            // 7 gives (int)9.8 = 9, and 10 gives 14.
            case PIC_IDX_ATK_JB: return (int)(1.4f * GetParam().mAttackPower);
        }

        return GetParam().mAttackPower;
    }


    /// <summary>
    /// 現在の攻撃エフェクトを取得
    /// </summary>
    /// <returns>攻撃エフェクト</returns>
    protected override EffectId.ID SubGetNowAttackEffect() { return EffectId.ID.SLASH; }


    /// <summary>
    /// 現在の攻撃サウンドを取得
    /// </summary>
    /// <returns>攻撃サウンド</returns>
    protected override SoundId.ID SubGetNowAttackSound() { return SoundId.ID.SE_SLASH; }



    /// <summary>
    /// 移動後のユニット自身を動かす処理
    /// </summary>
    /// <param name="dir">方向</param>
    /// <param name="powerX">移動の強さ</param>
    /// <param name="powerY">移動の強さ</param>
    protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
    {
        // 左か右だけはあらかじめ設定
        SetLeftFlg(powerX < 0);


        // Default small swing sound. TOP and RIGHT raise it to the medium one, and a grounded
        // BOTTOM dive whose jump returns true raises it to the large one; the single call at the
        // end plays whichever is left.
        SoundId.ID attackSound = SoundId.ID.SE_MOVE_SLASH_S;


        switch (dir)
        {
            // 上式を減算的に除いていったら最後に残った上移動
            case SlingDirectionId.ID.TOP:
                // Sideways movement is added only when DoUnitJump returns true, but the pose
                // changes either way.
                if (DoUnitJump(powerY * JUMP_POWER))
                {
                    DoWalk(powerX * 0.5f);
                }
                ChangePic(PIC_IDX_ATK_T);

                attackSound = SoundId.ID.SE_MOVE_SLASH_M;

                break;


            // 上式を減算的に除いていったら最後に残ったほぼ上移動
            case SlingDirectionId.ID.TOP_RIGHT:
                if (DoUnitJump(powerY * JUMP_POWER * 1.2f))
                {
                    DoWalk(powerX * 1.2f);
                }
                ChangePic(PIC_IDX_ATK_TR);
                break;


            // 上式を減算的に除いていったら最後に残った左右移動
            case SlingDirectionId.ID.RIGHT:
                DoWalk(powerX * JUMP_POWER);

                ChangePic(PIC_IDX_ATK_R);
                attackSound = SoundId.ID.SE_MOVE_SLASH_M;

                break;


            // 上式を減算的に除いていったら最後に残ったほぼ下移動
            case SlingDirectionId.ID.BOTTOM_RIGHT:
                // 空中にいる場合は単純な落下とする
                if (IsJumping())
                {
                    // This airborne pose is kept until SubLanding swaps it for PIC_IDX_ATK_BR.
                    ChangePic(PIC_IDX_ATK_JBR);
                    DoWalk(powerX * 2.5f);
                    DoJump(powerY * 1.5f);
                }
                else
                {
                    // On the ground a fixed 2.0 is added on the side IsLeft reports, after
                    // SetLeftFlg above set facing from powerX's sign: powerX -0.4 gives -1.0 - 2.0
                    // = -3.0, and powerX 0.4 gives 3.0.
                    DoWalk(powerX * 2.5f + 2.0f * (IsLeft() ? -1 : 1));
                    ChangePic(PIC_IDX_ATK_BR);
                }

                break;


            // 上式を減算的に除いていったら最後に残った下
            case SlingDirectionId.ID.BOTTOM:
                // 空中にいる場合はカタパルトなど
                if (IsJumping())
                {
                    // Air dive: sideways speed is cleared and the vertical push is powerY doubled.
                    ChangePic(PIC_IDX_ATK_JB);
                    DoWalk(0);
                    DoJump(powerY * 2.0f);
                }
                else
                {
                    // Scaled by -0.9, so the push goes against powerY's sign. Only when it returns
                    // true does the knight move sideways, enter the roll frames and get the large
                    // sound.
                    if (DoUnitJump(powerY * JUMP_POWER * -0.9f))
                    {
                        DoWalk(powerX * 1.5f);
                        ChangePic(PIC_IDX_ATK_B1);
                        attackSound = SoundId.ID.SE_MOVE_SLASH_L;
                    }
                }

                break;
        }

        AudioManager.Instance.PlayOneShotSe(attackSound);
    }


    /// <summary>
    /// ユニット固有の着地処理
    /// </summary>
    /// <param name="jumpMoveY">着地直前のジャンプによる移動力</param>
    protected override void SubLanding(float jumpMoveY)
    {
        // 基本処理
        base.SubLanding(jumpMoveY);

        // Landing replaces the airborne lower-right pose with the grounded one, which has friction
        // 20.
        if (GetPicIndex() == PIC_IDX_ATK_JBR)
        {
            ChangePic(PIC_IDX_ATK_BR);
        }
    }


    /// <summary>
    /// ユニット固有の着地時の摩擦計数の指定
    /// </summary>
    /// <returns>摩擦係数(チャージングの時は固定)</returns>
    protected override float SubGetLandFriction()
    {
        // While charging, and for any pose not listed below, the same CHARGING_LAND_FRICTION value
        // is returned.
        if (IsCharging())
        {
            return CHARGING_LAND_FRICTION;
        }

        switch (GetPicIndex())
        {
            // TR and BR stop with friction 20, while R slides with 4.
            case PIC_IDX_ATK_TR: return 20;
            case PIC_IDX_ATK_R: return 4;
            case PIC_IDX_ATK_BR: return 20;
        }

        return CHARGING_LAND_FRICTION;
    }





    /// <summary>
    /// CPUの戦闘処理
    /// </summary>
    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        // Only the charge choice is gated here; the wait at the end is set on every call.
        if (IsAbleNextCpuCharge())
        {
            float dist = GetEnemyDistance(enemy);

            // Each branch draws its own random number. This one is drawn only when the knight is
            // grounded and closer than 0.3, and below 0.4 it charges at -90 minus or plus 20
            // degrees by facing, with strength 0.9.
            if (!IsJumping() && dist < 0.3f && RandomManager.Instance.GetRand() < 0.4f)
            {
                DoLookEnemy(enemy);
                ChargeStart(0.3f, -90 + (IsLeft() ? -20 : 20), 0.9f);
            }
            else if (dist > 0.5f && RandomManager.Instance.GetRand() < 0.5f)
            {
                DoLookEnemy(enemy);
                // Farther than 0.5, a draw below 0.5 charges at 140 when facing left and 40
                // otherwise.
                ChargeStart(0.1f, 90 + (IsLeft() ? 50 : -50), 1.0f);
            }
            else if (RandomManager.Instance.GetRand() < 0.1f)
            {
                // Otherwise a draw below 0.1 picks a random angle from 60 to 120; all remaining
                // cases aim straight at the enemy through GetEnemyPosDeg.
                ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.4f), RandomManager.Instance.GetFloatRand(60, 120), 1.0f);
            }
            else
            {
                ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.4f), GetEnemyPosDeg(enemy), 1.0f);
            }
        }

        // Next CPU decision wait, drawn between 0.3 and 1.2.
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 1.2f));
    }
}
