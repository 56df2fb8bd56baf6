/*
 * Gives the machinist gun-based sling attacks: pose-driven gravity, an animated gun sprite,
 * mid-air bonus jumps that weaken with each use, a downward stomp that bounces on hard landings,
 * and single-instance shell and shock wave bullets. SubDoAttack chooses the pose and fires from
 * the pools. SubGetGravityRatio, SubGetLandFriction, SubUnitUpdate and SubLanding then switch on
 * that pose. The pools are created on first request, updated each frame and disabled on death.
 * mBonusJumpNum counts fallback jumps made when DoUnitJump returns false and is reset on every
 * landing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


/// <summary>
/// Machinist: メカニック
/// </summary>
public class UnitMachinist : BaseUnit
{
    /// <summary>体のPic番号</summary>
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BR = 13;
    private const int PIC_IDX_ATK_B = 14;

    /// <summary>ジャンプ力</summary>
    private const float JUMP_POWER = 1.2f;

    /// <summary>銃撃の切り替え間隔</summary>
    private const float FIRE_PIC_INTERVAL = 0.1f;


    /// <summary>シェル 最大数</summary>
    private const int MAX_SHELL_NUM = 1;
    /// <summary>衝撃波 最大数</summary>
    private const int MAX_SHOCKWAVE_NUM = 1;



    /// <summary>銃撃設定スプライトリスト(縦撃ち)</summary>
    public List<Sprite> LIST_PIC_ATK_T;
    /// <summary>銃撃設定スプライトリスト(水平撃ち)</summary>
    public List<Sprite> LIST_PIC_ATK_R;

    /// <summary>銃撃設定レンダラ(縦)</summary>
    public SpriteRenderer SPRITE_ATK_T;
    /// <summary>銃撃設定レンダラ(水平)</summary>
    public SpriteRenderer SPRITE_ATK_R;


    /// <summary>シェルプレハブ</summary>
    public GameObject PREFAB_SHELL;
    /// <summary>衝撃波プレハブ</summary>
    public GameObject PREFAB_SHOCKWAVE;



    /// <summary>銃撃設定切り替えカウント</summary>
    private float mFirePicCount = FIRE_PIC_INTERVAL;
    /// <summary>銃撃設定切り替え番号</summary>
    private int mFirePicIndex = 0;

    /// <summary>追加ジャンプ回数</summary>
    private int mBonusJumpNum = 0;

    /// <summary>シェル保存リスト</summary>
    private List<BulletShell> mShellList;

    /// <summary>衝撃波保存リスト</summary>
    private List<BulletShockWave> mWaveList;






    protected override void SubInitUnit() { }





    /// <summary>
    /// ユニットの種類を取得
    /// </summary>
    /// <returns>Unit.Type, 親子関係確認のため</returns>
    protected override UnitId.ID SubGetUnitId() { return UnitId.ID.MACHINIST; }



    /// <summary>
    /// 上方向重力の倍率
    /// </summary>
    /// <returns>倍率</returns>
    protected override float SubGetGravityRatio()
    {
        // 前のジャンプをしている場合は重力を半減
        switch (GetPicIndex())
        {
            // T and R float with gravity 0.2, B drops at 3.0, and every other pose uses 1.0.
            case PIC_IDX_ATK_T:
            case PIC_IDX_ATK_R:
                return 0.2f;
            case PIC_IDX_ATK_B:
                return 3.0f;
        }

        return 1.0f;
    }


    /// <summary>
    /// ユニット固有の更新処理
    /// </summary>
    /// <param name="deltaTime"></param>
    protected override void SubUnitUpdate(float deltaTime)
    {
        // ここでは銃を押しているときのビジュアルだけ更新する
        mFirePicCount -= deltaTime;
        // The timer runs in every pose, but frames only advance while the pose is T or R.
        if (mFirePicCount <= 0)
        {
            mFirePicCount = FIRE_PIC_INTERVAL;

            switch (GetPicIndex())
            {
                case PIC_IDX_ATK_T:
                    // Both lists share one index, so switching between T and R continues from the
                    // current index. The index is incremented before the bounds check: with a
                    // 3-sprite list it goes 1, 2, 0, 1, and a larger index left over from the
                    // other list wraps to 0.
                    mFirePicIndex++;
                    if (mFirePicIndex >= LIST_PIC_ATK_T.Count)
                    {
                        mFirePicIndex = 0;
                    }
                    // Only the renderer for the current direction gets a new sprite; the other
                    // keeps its last one.
                    SPRITE_ATK_T.sprite = LIST_PIC_ATK_T[mFirePicIndex];
                    break;

                case PIC_IDX_ATK_R:
                    mFirePicIndex++;
                    if (mFirePicIndex >= LIST_PIC_ATK_R.Count)
                    {
                        mFirePicIndex = 0;
                    }
                    SPRITE_ATK_R.sprite = LIST_PIC_ATK_R[mFirePicIndex];
                    break;
            }
        }


        // 撃った弾だけの更新

        if (mShellList != null)
        {
            // Pooled bullets are children of this unit and are advanced here. The lists stay null
            // until the first shot check.
            foreach (BulletShell ball in mShellList)
            {
                ball.UpdateObj(deltaTime);
            }
        }

        if (mWaveList != null)
        {
            foreach (BulletShockWave ball in mWaveList)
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
    /// 死亡時の処理
    /// </summary>
    protected override void SubDoDeathAction()
    {
        if (mShellList != null)
        {
            foreach (BulletShell ball in mShellList)
            {
                // Disabling puts each bullet back in the state the pool getters treat as free.
                ball.SetObjEnable(false);
            }
        }
        if (mWaveList != null)
        {
            foreach (BulletShockWave ball in mWaveList)
            {
                ball.SetObjEnable(false);
            }
        }
    }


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
                // If DoUnitJump returns false, a weaker bonus jump shrinks by 0.1 per use. With
                // powerY 1.0 the pushes are 0.24, 0.14, 0.04, -0.06 until landing resets the
                // count.
                if (!DoUnitJump(powerY * JUMP_POWER))
                {
                    DoJump(powerY * JUMP_POWER * 0.2f - 0.1f * mBonusJumpNum);
                    mBonusJumpNum++;
                }
                // Sideways drift is applied whichever jump path ran.
                DoWalk(powerX * 0.5f);

                ChangePic(PIC_IDX_ATK_T);

                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_FIRE);
                break;


            // 上式を減算的に除いていったら最後に残ったほぼ上移動
            case SlingDirectionId.ID.TOP_RIGHT:
                // Uses a fixed 0.4 jump. The fallback pushes are 0.2, -0.2 and -0.6 for the first,
                // second and third uses in the air.
                if (!DoUnitJump(0.4f))
                {
                    DoJump(0.2f - 0.4f * mBonusJumpNum);
                    mBonusJumpNum++;
                }

                // With a free shell the unit recoils at -0.5 x powerX. If the single shell is
                // still enabled, it only eases back at -0.1 x powerX, with no shot and no sound.
                if (IsAbleShootShell())
                {
                    // The shell starts 0.07 ahead on the IsLeft side and 0.07 up.
                    ShootShell((GetPosX() + 0.07f * (IsLeft() ? -1 : 1)), GetPosY() + 0.07f, powerX, powerY);
                    DoWalk(powerX * -0.5f);
                }
                else
                {
                    DoWalk(powerX * -0.1f);
                }

                ChangePic(PIC_IDX_ATK_TR);

                break;


            // 上式を減算的に除いていったら最後に残った左右移動
            case SlingDirectionId.ID.RIGHT:
                // Sideways dash of 1.5 x powerX with a fixed 0.15 hop.
                DoWalk(powerX * 1.5f);
                DoJump(0.15f);

                ChangePic(PIC_IDX_ATK_R);

                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_FIRE);

                break;


            // 上式を減算的に除いていったら最後に残ったほぼ下移動
            case SlingDirectionId.ID.BOTTOM_RIGHT:
                // With the wave free, it spawns 0.05 ahead and 0.02 up, and the unit recoils by
                // -0.6 x powerY (1.2 x -0.5) and -0.5 x powerX. Otherwise the unit moves along the
                // sling at 1.5 x powerX and powerY. Pose BR is set in both cases.
                if (IsAbleShootShockWave())
                {
                    ShootShockWave((GetPosX() + 0.05f * (IsLeft() ? -1 : 1)), GetPosY() + 0.02f, powerX, powerY);
                    DoJump(powerY * JUMP_POWER * -0.5f);
                    DoWalk(powerX * -0.5f);

                    ChangePic(PIC_IDX_ATK_BR);
                }
                else
                {
                    DoWalk(powerX * 1.5f);
                    DoJump(powerY);

                    ChangePic(PIC_IDX_ATK_BR);
                }

                break;


            // 上式を減算的に除いていったら最後に残った下
            case SlingDirectionId.ID.BOTTOM:
                // Pose B is set before the jump, so SubGetGravityRatio applies 3.0 and SubLanding
                // recognises the stomp.
                ChangePic(PIC_IDX_ATK_B);
                DoWalk(0);

                // The jump is a fixed 1.6 when DoUnitJump succeeds; otherwise the bonus push is
                // 1.0 minus 0.1 per earlier bonus jump: 1.0, 0.9, 0.8 and so on.
                if (!DoUnitJump(1.6f))
                {
                    DoJump(1.0f - 0.1f * mBonusJumpNum);
                    mBonusJumpNum++;
                }

                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SWING);


                break;
        }
    }






    /// <summary>
    /// ユニット固有の着地処理
    /// </summary>
    /// <param name="jumpMoveY">着地直前のジャンプによる移動力</param>
    protected override void SubLanding(float jumpMoveY)
    {
        // Read before the base landing runs, so the check uses the pose held during the fall.
        bool wasDown = (GetPicIndex() == PIC_IDX_ATK_B);

        // 基本処理
        base.SubLanding(jumpMoveY);

        // A stomp landing faster than -1.5 bounces up at 0.4 of that speed, so -2.0 gives 0.8.
        // Pose B is set again, so the bounce keeps the heavy gravity and its own landing is
        // checked the same way.
        if (wasDown && jumpMoveY < -1.5f)
        {
            DoJump(jumpMoveY * -0.4f);
            ChangePic(PIC_IDX_ATK_B);
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_WHACK);
        }

        // Landing restores full strength to the next bonus jump.
        mBonusJumpNum = 0;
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

        switch (GetPicIndex())
        {
            // TR slides at 3, R and T stop at 20, and charging and other poses use
            // CHARGING_LAND_FRICTION.
            case PIC_IDX_ATK_TR: return 3;
            case PIC_IDX_ATK_R: return 20;
            case PIC_IDX_ATK_T: return 20;
        }

        return CHARGING_LAND_FRICTION;
    }






    /// <summary>
    /// CPUの戦闘処理
    /// </summary>
    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        // The wait at the end is set on every call, even when no charge starts.
        if (IsAbleNextCpuCharge())
        {
            // There are three distance bands. At 0.1 or less the unit escapes horizontally with
            // random strength 0.4 to 1.0. Over 0.6 counts as far, and anything in between is mid
            // range.
            float dist = GetEnemyDistance(enemy);

            // The escape aims right when left of centre and left otherwise.
            if (dist <= 0.1f)
            {
                // 至近距離
                ChargeStart(0.1f, GetPosX() < 0 ? 0 : 180, RandomManager.Instance.GetFloatRand(0.4f, 1.0f));
            }
            else if (dist > 0.6f)
            {
                // 遠距離
                SetLeftFlg(enemy.GetPosX() < GetPosX());
                // Far and airborne: the shell, wave and horizontal dash need GetIntRand results 0,
                // 1 and 2. Any other result, or a busy shell or wave, starts no charge this time.
                if (IsJumping())
                {
                    int rand = RandomManager.Instance.GetIntRand(0, 4);
                    if (rand == 0 && IsAbleShootShell())
                    {
                        // 90 plus or minus 45 gives 135 when facing left and 45 otherwise; the
                        // wave below mirrors this to -135 or -45.
                        ChargeStart(0.2f, 90 + 45 * (IsLeft() ? 1 : -1), 1.0f);
                    }
                    else if (rand == 1 && IsAbleShootShockWave())
                    {
                        ChargeStart(0.2f, -90 + 45 * (IsLeft() ? -1 : 1), 1.0f);
                    }
                    else if (rand == 2)
                    {
                        // Horizontal at half strength: 180 when facing left, 0 otherwise.
                        ChargeStart(0.2f, IsLeft() ? 180 : 0, 0.5f);
                    }
                }
                else
                {
                    // Far and grounded: almost straight up at 90.01 or 89.99, tilted by facing,
                    // with strength 0.8.
                    ChargeStart(0.2f, 90 + 0.01f * (IsLeft() ? 1 : -1), 0.8f);
                }
            }
            else
            {
                // 中距離
                float deg = GetEnemyPosDeg(enemy);
                // A draw below 0.6 nudges the aim. Angles above 120 up to 180 move down by up to
                // 60, and angles from 0 below 60 move up by up to 60. Negative angles are replaced
                // half the time by a random angle from -180 to 180, and angles from 60 to 120 are
                // kept. For example, 150 with a draw of 0.5 becomes 120.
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
                ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), deg, 1);
            }
        }

        // Next decision in 0.4 to 0.8.
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.4f, 0.8f));
    }












    /// ============================================================
    // シェル対応




    /// <summary>
    /// シェル発射可能か調べる
    /// </summary>
    /// <returns>true:発射可能, false:発射不可</returns>
    private bool IsAbleShootShell()
    {
        // Allocates the one-shell pool on the first call.
        return GetShell() != null;
    }
    /// <summary>
    /// シェルの発射
    /// </summary>
    /// <param name="posX">X座標位置</param>
    /// <param name="posY">Y座標位置</param>
    /// <param name="powerX">X移動量</param>
    /// <param name="powerY">Y移動量</param>
    /// <returns>true:発射成功, false:発射失敗</returns>
    private bool ShootShell(float posX, float posY, float powerX, float powerY)
    {
        BulletShell ball = GetShell();
        if (ball != null)
        {
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_SHELL);
            // The sound plays only when a shell was free.
            ball.Shoot(this, posX, posY, powerX, powerY);
            return true;
        }
        return false;
    }
    /// <summary>
    /// シェルの取得
    /// </summary>
    /// <returns>シェル(発射できない場合はnull返却)</returns>
    private BulletShell GetShell()
    {
        // 確保していない場合は確保する
        if (mShellList == null)
        {
            // One shell (MAX_SHELL_NUM), parented at local (0, 0) and disabled so it starts free.
            mShellList = new List<BulletShell>();
            for (int i = 0; i < MAX_SHELL_NUM; ++i)
            {
                GameObject ballObj = Instantiate(PREFAB_SHELL, Vector3.zero, Quaternion.identity);
                ballObj.transform.SetParent(transform);
                MyGameobjectUtil.SetLocalPositionXY(ballObj, 0f, 0f);

                BulletShell ball = ballObj.GetComponent<BulletShell>();
                ball.SetObjEnable(false);
                mShellList.Add(ball);
            }
        }

        // シェルから使用されていないものを返す
        foreach (BulletShell ball in mShellList)
        {
            // With a single shell, this is null while that shell is still enabled.
            if (!ball.IsObjEnable())
            {
                return ball;
            }
        }

        // 使えるものが見つからなかった場合は無視
        return null;
    }








    /// ============================================================
    // 衝撃波対応



    /// <summary>
    /// 衝撃波発射可能か調べる
    /// </summary>
    /// <returns>true:発射可能, false:発射不可</returns>
    private bool IsAbleShootShockWave()
    {
        // Allocates the one-wave pool on the first call.
        return GetShockWave() != null;
    }
    /// <summary>
    /// 衝撃波の発射
    /// </summary>
    /// <param name="posX">X座標位置</param>
    /// <param name="posY">Y座標位置</param>
    /// <param name="powerX">X移動量</param>
    /// <param name="powerY">Y移動量</param>
    /// <returns>true:発射成功, false:発射失敗</returns>
    private bool ShootShockWave(float posX, float posY, float powerX, float powerY)
    {
        BulletShockWave ball = GetShockWave();
        if (ball != null)
        {
            // Shock wave launch sound, skipped when the wave is busy.
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_SPARKRUN);
            ball.Shoot(this, posX, posY, powerX, powerY);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 衝撃波の取得
    /// </summary>
    /// <returns>衝撃波(発射できない場合はnull返却)</returns>
    private BulletShockWave GetShockWave()
    {
        // 確保していない場合は確保する
        if (mWaveList == null)
        {
            // One disabled wave child, set up like the shell pool.
            mWaveList = new List<BulletShockWave>();
            for (int i = 0; i < MAX_SHOCKWAVE_NUM; ++i)
            {
                GameObject ballObj = Instantiate(PREFAB_SHOCKWAVE, Vector3.zero, Quaternion.identity);
                ballObj.transform.SetParent(transform);
                MyGameobjectUtil.SetLocalPositionXY(ballObj, 0f, 0f);

                BulletShockWave ball = ballObj.GetComponent<BulletShockWave>();
                ball.SetObjEnable(false);
                mWaveList.Add(ball);
            }
        }

        // 衝撃波から使用されていないものを返す
        foreach (BulletShockWave ball in mWaveList)
        {
            // Null while the single wave is enabled.
            if (!ball.IsObjEnable())
            {
                return ball;
            }
        }

        // 使えるものが見つからなかった場合は無視
        return null;
    }


}
