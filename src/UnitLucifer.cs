/*
 * Gives Lucifer sling attacks that mix jumps and forward dashes with two pools of dark ball
 * bullets, plus its own gravity, friction, landing and CPU behaviour. GetDarkBallM and
 * GetDarkBallL create the pools on the first request and parent them to this unit. SubUnitUpdate
 * advances the pooled balls each frame and SubDoDeathAction disables them. The getters hand out
 * only a ball whose IsObjEnable is false, from pools of two M balls and one L ball. DoRAttack caps
 * forward jumps between landings, and SubLanding resets that count.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lucifer: ルシファー
/// </summary>
public class UnitLucifer : BaseUnit
{
    /// <summary>体のPic番号</summary>
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BR = 13;
    private const int PIC_IDX_ATK_B = 14;

    /// <summary>ジャンプ力</summary>
    private const float JUMP_POWER = 1.3f;

    /// <summary>前方向ジャンプ回数</summary>
    private const int MAX_FRONT_JUMP_NUM = 3;

    /// <summary>ダークボールM 最大数</summary>
    private const int MAX_DARK_BALL_M_NUM = 2;
    /// <summary>ダークボールL 最大数</summary>
    private const int MAX_DARK_BALL_L_NUM = 1;


    /// <summary>ダークボールMプレハブ</summary>
    public GameObject PREFAB_DARK_BALL_M;
    /// <summary>ダークボールLプレハブ</summary>
    public GameObject PREFAB_DARK_BALL_L;


    /// <summary>前方向ジャンプ回数保存</summary>
    private int mFrontJumpNum = 0;

    /// <summary>ダークボールM保存リスト</summary>
    private List<BulletDarkBallM> mDarkBallMList;

    /// <summary>ダークボールL保存リスト</summary>
    private List<BulletDarkBallL> mDarkBallLList;




    protected override void SubInitUnit() { }




    // 着地したら前方向ジャンプ回数を初期化しておく
    /// <summary>
    /// ユニット固有の着地時の処理
    /// </summary>
    protected override void SubLanding(float jumpMoveY)
    {
        // 基本処理
        base.SubLanding(jumpMoveY);
        // Clearing the count lets DoRAttack give up to three more vertical boosts after each
        // landing.
        mFrontJumpNum = 0;
    }








    /// <summary>
    /// ユニットの種類を取得
    /// </summary>
    /// <returns>Unit.Type, 親子関係確認のため</returns>
    protected override UnitId.ID SubGetUnitId() { return UnitId.ID.LUCIFER; }





    /// <summary>
    /// 上昇重力の倍率
    /// </summary>
    /// <returns>倍率</returns>
    protected override float SubGetGravityRatio()
    {
        // 前のジャンプをしている場合は重力を半減
        if (GetPicIndex() == PIC_IDX_ATK_R)
        {
            // The R pose gets 0.4, against 0.6 for all other poses.
            return 0.4f;
        }

        return 0.6f;
    }






    /// <summary>
    /// ユニット固有の更新処理
    /// </summary>
    /// <param name="deltaTime"></param>
    protected override void SubUnitUpdate(float deltaTime)
    {

        // 撃った弾だけの更新

        if (mDarkBallMList != null)
        {
            // The lists stay null until the first ball is requested, so nothing is updated before
            // then. After that, every pooled ball gets UpdateObj each frame.
            foreach (BulletDarkBallM ball in mDarkBallMList)
            {
                ball.UpdateObj(deltaTime);
            }
        }

        if (mDarkBallLList != null)
        {
            foreach (BulletDarkBallL ball in mDarkBallLList)
            {
                ball.UpdateObj(deltaTime);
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
            // The damage pose deals no body damage; every other pose uses the full attack power.
            case POSE_IDX_DAMAGE: return 0;
        }

        return GetParam().mAttackPower;
    }



    /// <summary>
    /// 死亡時の処理
    /// </summary>
    protected override void SubDoDeathAction()
    {
        if (mDarkBallMList != null)
        {
            foreach (BulletDarkBallM ball in mDarkBallMList)
            {
                // Each pooled ball is disabled on death, which also puts it back in the state the
                // getters treat as free.
                ball.SetObjEnable(false);
            }
        }

        if (mDarkBallLList != null)
        {
            foreach (BulletDarkBallL ball in mDarkBallLList)
            {
                ball.SetObjEnable(false);
            }
        }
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


        switch (dir)
        {
            // 上式を減算的に除いていったら最後に残った上移動
            case SlingDirectionId.ID.TOP:
                if (DoUnitJump(powerY * JUMP_POWER))
                {
                    DoWalk(powerX);
                }
                ChangePic(PIC_IDX_ATK_T);

                // Each branch plays its own sound, because there is no shared sound call after the
                // switch.
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_BLOW);

                break;


            // 上式を減算的に除いていったら最後に残ったほぼ上移動
            case SlingDirectionId.ID.TOP_RIGHT:

                // IsAbleShootDarkBallM can create the pool on first use. If both M balls are
                // enabled, the move falls back to a forward dash.
                if (IsAbleShootDarkBallM())
                {
                    if (IsJumping())
                    {
                        // In the air the shot pushes Lucifer with -0.1 vertically and against the
                        // sling horizontally at 0.6 of powerX.
                        DoJump(-0.1f);
                        DoWalk(powerX * -0.6f);
                    }
                    else
                    {
                        // On the ground the jump is (powerY + 0.2) x 1.3 x 0.5, so powerY 1.0
                        // gives 0.78. Sideways drift of 0.3 x powerX follows only when the jump
                        // returns true.
                        if (DoUnitJump((powerY + 0.2f) * JUMP_POWER * 0.5f))
                        {
                            DoWalk(powerX * 0.3f);
                        }
                    }

                    // The ball starts 0.08 ahead on the IsLeft side and 0.06 up, with the sling
                    // power as its velocity. ShootDarkBallM fetches the same first free ball that
                    // the check above found.
                    ShootDarkBallM((GetPosX() + 0.08f * (IsLeft() ? -1 : 1)), GetPosY() + 0.06f, powerX, powerY);
                    ChangePic(PIC_IDX_ATK_TR);
                }
                else
                {
                    DoRAttack(powerX, powerY);

                    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_BLOW);
                }
                break;


            // 上式を減算的に除いていったら最後に残った左右移動
            case SlingDirectionId.ID.RIGHT:
                DoRAttack(powerX, powerY);
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SWING);
                break;


            // 上式を減算的に除いていったら最後に残ったほぼ下移動
            case SlingDirectionId.ID.BOTTOM_RIGHT:

                if (IsAbleShootDarkBallM())
                {
                    // Recoil against the shot is -0.975 x powerY (1.3 x -0.75) and -0.8 x powerX,
                    // while the ball gets 0.5 x powerX and 3.5 x powerY.
                    DoJump(powerY * JUMP_POWER * -0.75f);
                    DoWalk(powerX * -0.8f);

                    ShootDarkBallM((GetPosX() + 0.06f * (IsLeft() ? -1 : 1)), GetPosY() + 0.02f, powerX * 0.5f, powerY * 3.5f);
                    ChangePic(PIC_IDX_ATK_BR);
                }
                else
                {
                    DoRAttack(powerX, powerY);

                    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_BLOW);
                }
                break;


            // 上式を減算的に除いていったら最後に残った下
            case SlingDirectionId.ID.BOTTOM:

                // The L pool holds one ball; without it only DoJump(0) is called. Pose B is set in
                // both cases.
                if (IsAbleShootDarkBallL())
                {
                    DoJump(powerY * JUMP_POWER * -0.5f);
                    DoWalk(powerX * -0.1f);

                    // The L ball starts 0.01 toward the side opposite the facing and 0.06 below,
                    // with no sideways speed and 3.5 x powerY vertically.
                    ShootDarkBallL((GetPosX() + 0.01f * (IsLeft() ? 1 : -1)), GetPosY() - 0.06f, 0, powerY * 3.5f);
                }
                else
                {
                    DoJump(0);
                }

                ChangePic(PIC_IDX_ATK_B);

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
            return CHARGING_LAND_FRICTION;
        }

        // BR stops hard at 20 and R slides at 2.5; charging and other poses use
        // CHARGING_LAND_FRICTION.
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_BR: return 20;
            case PIC_IDX_ATK_R: return 2.5f;
        }

        return CHARGING_LAND_FRICTION;
    }









    /// <summary>
    /// CPUの戦闘処理
    /// </summary>
    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        // In the air both the charge time and the next wait are halved. A drawn 0.3 becomes 0.15,
        // and the wait range 0.3 to 1.2 becomes 0.15 to 0.6.
        float waitTimeRatio = IsJumping() ? 0.5f : 1.0f;

        if (IsAbleNextCpuCharge())
        {
            // Always aims at the enemy with strength 1.
            ChargeStart(RandomManager.Instance.GetFloatRand(0.1f, 0.4f) * waitTimeRatio, GetEnemyPosDeg(enemy), 1);
        }

        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 1.2f) * waitTimeRatio);
    }






    /// <summary>
    /// 相手への攻撃処理
    /// </summary>
    private void DoRAttack(float powerX, float powerY)
    {
        // Gives up to MAX_FRONT_JUMP_NUM (3) vertical boosts of 1.3 x powerY between landings;
        // later calls only move sideways.
        if (mFrontJumpNum < MAX_FRONT_JUMP_NUM)
        {
            DoJump(powerY * JUMP_POWER * 1.0f);
            mFrontJumpNum++;
        }
        // IsJumping is read after the jump call. The dash is 1.2 x powerX when airborne and 1.6 x
        // powerX on the ground.
        DoWalk(powerX * (IsJumping() ? 1.2f : 1.6f));
        ChangePic(PIC_IDX_ATK_R);
    }






    /// ============================================================
    // ダークボールM対応



    /// <summary>
    /// ダークボール発射可能か調べる
    /// </summary>
    /// <returns>true:発射可能, false:発射不可</returns>
    private bool IsAbleShootDarkBallM()
    {
        // Not a pure query, because the first call allocates the pool.
        return GetDarkBallM() != null;
    }
    /// <summary>
    /// ダークボールの発射
    /// </summary>
    /// <param name="posX">X座標位置</param>
    /// <param name="posY">Y座標位置</param>
    /// <param name="powerX">X移動量</param>
    /// <param name="powerY">Y移動量</param>
    /// <returns>true:発射成功, false:発射失敗</returns>
    private bool ShootDarkBallM(float posX, float posY, float powerX, float powerY)
    {
        // Returns false and plays no sound when no ball is free. Otherwise the sound plays before
        // Shoot launches the ball.
        BulletDarkBallM ball = GetDarkBallM();
        if (ball != null)
        {
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_DARK_BALL_M);
            ball.Shoot(this, posX, posY, powerX, powerY);
            return true;
        }
        return false;
    }
    /// <summary>
    /// ダークボールの取得
    /// </summary>
    /// <returns>ダークボール(発射できない場合はnull返却)</returns>
    private BulletDarkBallM GetDarkBallM()
    {
        // 確保していない場合は確保する
        if (mDarkBallMList == null)
        {
            // Built once, on the first request: MAX_DARK_BALL_M_NUM (2) prefab instances are
            // parented to this unit at local (0, 0) and disabled so they start free.
            mDarkBallMList = new List<BulletDarkBallM>();
            for (int i = 0; i < MAX_DARK_BALL_M_NUM; ++i)
            {
                GameObject ballObj = Instantiate(PREFAB_DARK_BALL_M, Vector3.zero, Quaternion.identity);
                ballObj.transform.SetParent(transform);
                MyGameobjectUtil.SetLocalPositionXY(ballObj, 0f, 0f);

                BulletDarkBallM ball = ballObj.GetComponent<BulletDarkBallM>();
                ball.SetObjEnable(false);
                mDarkBallMList.Add(ball);
            }
        }

        // ダークボールから使用されていないものを返す
        foreach (BulletDarkBallM ball in mDarkBallMList)
        {
            // The first disabled ball in list order is returned, so repeated calls with no shot in
            // between give the same ball.
            if (!ball.IsObjEnable())
            {
                return ball;
            }
        }

        // 使えるものが見つからなかった場合は無視
        return null;
    }






    /// ============================================================
    // ダークボールL対応


    /// <summary>
    /// ダークボール発射可能か調べる
    /// </summary>
    /// <returns>true:発射可能, false:発射不可</returns>
    private bool IsAbleShootDarkBallL()
    {
        // Uses the same lazy allocation as the M pool, with a single ball.
        return GetDarkBallL() != null;
    }
    /// <summary>
    /// ダークボールの発射
    /// </summary>
    /// <param name="posX">X座標位置</param>
    /// <param name="posY">Y座標位置</param>
    /// <param name="powerX">X移動量</param>
    /// <param name="powerY">Y移動量</param>
    /// <returns>true:発射成功, false:発射失敗</returns>
    private bool ShootDarkBallL(float posX, float posY, float powerX, float powerY)
    {
        // SE_DARK_BALL_L plays only when a ball was found.
        BulletDarkBallL ball = GetDarkBallL();
        if (ball != null)
        {
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_DARK_BALL_L);
            ball.Shoot(this, posX, posY, powerX, powerY);
            return true;
        }
        return false;
    }
    /// <summary>
    /// ダークボールの取得
    /// </summary>
    /// <returns>ダークボール(発射できない場合はnull返却)</returns>
    private BulletDarkBallL GetDarkBallL()
    {
        // 確保していない場合は確保する
        if (mDarkBallLList == null)
        {
            // One L ball, set up like the M pool.
            mDarkBallLList = new List<BulletDarkBallL>();
            for (int i = 0; i < MAX_DARK_BALL_L_NUM; ++i)
            {
                GameObject ballObj = Instantiate(PREFAB_DARK_BALL_L, Vector3.zero, Quaternion.identity);
                ballObj.transform.SetParent(transform);
                MyGameobjectUtil.SetLocalPositionXY(ballObj, 0f, 0f);

                BulletDarkBallL ball = ballObj.GetComponent<BulletDarkBallL>();
                ball.SetObjEnable(false);
                mDarkBallLList.Add(ball);
            }
        }

        // ダークボールから使用されていないものを返す
        foreach (BulletDarkBallL ball in mDarkBallLList)
        {
            // Null while the single ball is still enabled.
            if (!ball.IsObjEnable())
            {
                return ball;
            }
        }

        // 使えるものが見つからなかった場合は無視
        return null;
    }
}
