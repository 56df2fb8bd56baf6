/*
 * Gives the monk melee sling attacks, a four-frame roll, pose-based landing friction and
 * angle-nudging CPU charges by overriding the BaseUnit hooks. SubDoAttack plays one blow sound,
 * then sets movement and a pose. SubUnitUpdate and SubGetLandFriction read that pose back through
 * GetPicIndex. The roll starts at pose 14 whenever a downward sling begins on the ground.
 */
using UnityEngine;

/// <summary>
/// Monk: モンク
/// </summary>
public class UnitMonk : BaseUnit
{
    /// <summary>体のPic番号</summary>
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BR = 13;
    /// <summary>
    /// Frames 14 to 17 form the roll, and 18, the airborne bottom pose, is the exclusive end of
    /// that range.
    /// </summary>
    private const int PIC_IDX_ATK_B1 = 14;
    private const int PIC_IDX_ATK_JB = 18;

    /// <summary>ジャンプ力</summary>
    private const float JUMP_POWER = 1.4f;

    /// <summary>ローリング切り替え間隔</summary>
    private const float ROLLING_INTERVAL = 0.025f;



    /// <summary>ローリング切り替えカウント</summary>
    private float mRollingCount = ROLLING_INTERVAL;




    protected override void SubInitUnit() { }





    /// <summary>
    /// ユニットの種類を取得
    /// </summary>
    /// <returns>Unit.Type, 親子関係確認のため</returns>
    protected override UnitId.ID SubGetUnitId() { return UnitId.ID.MONK; }





    /// <summary>
    /// ユニット固有の更新処理
    /// </summary>
    /// <param name="deltaTime"></param>
    protected override void SubUnitUpdate(float deltaTime)
    {
        int pIdx = GetPicIndex();

        // The countdown only runs inside the roll range and keeps its leftover between rolls.
        if (PIC_IDX_ATK_B1 <= pIdx && pIdx < PIC_IDX_ATK_JB)
        {
            mRollingCount -= deltaTime;
            if (mRollingCount <= 0)
            {
                mRollingCount = ROLLING_INTERVAL;

                // Offsets 0 to 2 step forward and offset 3 wraps to 14, giving 14, 15, 16, 17, 14.
                // At about 0.0167 s per frame, each roll frame lasts two updates.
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
        }

        return GetParam().mAttackPower;
    }

    /// <summary>
    /// 現在の攻撃エフェクトを取得
    /// </summary>
    /// <returns>攻撃エフェクト</returns>
    protected override EffectId.ID SubGetNowAttackEffect() { return EffectId.ID.PUNCH; }


    /// <summary>
    /// 現在の攻撃サウンドを取得
    /// </summary>
    /// <returns>攻撃サウンド</returns>
    protected override SoundId.ID SubGetNowAttackSound() { return SoundId.ID.SE_BLOW; }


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


        // Played once for every direction, before the switch.
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_BLOW);




        switch (dir)
        {
            // 上式を減算的に除いていったら最後に残った上移動
            case SlingDirectionId.ID.TOP:
                if (DoUnitJump(powerY * JUMP_POWER))
                {
                    DoWalk(powerX * 0.5f);
                }
                ChangePic(PIC_IDX_ATK_T);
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
                // In the air a sideways sling moves half as far (1.3 against 2.6 x powerX) and
                // uses the TR pose, whose friction is 20 instead of R's 10.
                if (IsJumping())
                {
                    DoWalk(powerX * 1.3f);
                    ChangePic(PIC_IDX_ATK_TR);
                }
                else
                {
                    DoWalk(powerX * 2.6f);
                    ChangePic(PIC_IDX_ATK_R);
                }
                break;


            // 上式を減算的に除いていったら最後に残ったほぼ下移動
            case SlingDirectionId.ID.BOTTOM_RIGHT:
                // 空中にいる場合は単純な落下とする
                if (IsJumping())
                {
                    // Airborne: dives along the sling at 2.2 x powerX and 1.4 x powerY.
                    ChangePic(PIC_IDX_ATK_BR);
                    DoWalk(powerX * 2.2f);
                    DoJump(powerY * JUMP_POWER);
                }
                else
                {
                    // Grounded: the vertical push goes against powerY's sign at 1.4 times, the
                    // horizontal is powerX, and the roll begins. The grounded BOTTOM case below
                    // does the same.
                    DoJump(powerY * JUMP_POWER * -1f);
                    DoWalk(powerX);
                    ChangePic(PIC_IDX_ATK_B1);
                }
                break;


            // 上式を減算的に除いていったら最後に残った下
            case SlingDirectionId.ID.BOTTOM:
                // 空中にいる場合はカタパルトなど
                if (IsJumping())
                {
                    // Airborne bottom: stops sideways and pushes at 2 x powerY.
                    ChangePic(PIC_IDX_ATK_JB);
                    DoWalk(0);
                    DoJump(powerY * 2);
                }
                else
                {
                    DoJump(powerY * JUMP_POWER * -1f);
                    DoWalk(powerX);
                    ChangePic(PIC_IDX_ATK_B1);
                }
                break;
        }
    }

    /// <summary>
    /// ユニット固有の着地時の摩擦計数の指定
    /// </summary>
    /// <returns>摩擦係数(チャージングの時は固定)</returns>
    protected override float SubGetLandFriction()
    {
        if (IsCharging())
        {
            // Charging and unlisted poses, roll frames included, use twice CHARGING_LAND_FRICTION.
            return CHARGING_LAND_FRICTION * 2;
        }

        switch (GetPicIndex())
        {
            // TR and BR stop at 20 and R at 10.
            case PIC_IDX_ATK_TR: return 20;
            case PIC_IDX_ATK_R: return 10;
            case PIC_IDX_ATK_BR: return 20;
        }

        return CHARGING_LAND_FRICTION * 2;
    }





    /// <summary>
    /// CPUの戦闘処理
    /// </summary>
    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        if (IsAbleNextCpuCharge())
        {
            float deg = GetEnemyPosDeg(enemy);
            // A draw below 0.6 nudges the aim. 150 with a draw of 0.5 becomes 120, 30 with 0.5
            // becomes 60, and angles from 60 to 120 stay. Negative angles are replaced half the
            // time by a random angle from -180 to 180.
            if (RandomManager.Instance.GetRand() < 0.6f)
            {
                if (180 >= deg && deg > 120)
                {
                    deg -= 60 * RandomManager.Instance.GetRand();
                }
                else if (0 <= deg && deg < 60)
                {
                    deg += 60 * RandomManager.Instance.GetRand();
                }
                else if (deg < 0 && RandomManager.Instance.GetRand() < 0.5f)
                {
                    deg = RandomManager.Instance.GetFloatRand(-180, 180);
                }
            }
            // Charge time 0.2 to 0.3 at strength 1.
            ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), deg, 1.0f);
        }

        // Set on every call; the next decision comes in 0.3 to 0.7.
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.7f));
    }
}
