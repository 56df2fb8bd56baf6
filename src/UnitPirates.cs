/*
 * Drives a unit that maps each of five sling directions to a move: jumps for the two upper
 * directions, a gun shot or dash to the side, a shell throw on the lower diagonal and an aqua ball
 * straight down. Each projectile kind has its own small pool. GetShell, GetGun or GetAquaBall
 * builds that pool on first use as disabled children of this unit, then hands out the first
 * disabled entry. SubUnitUpdate advances every pooled projectile each frame, and SubDoDeathAction
 * disables them all. The picture set in SubDoAttack is what the body-power, effect, sound and
 * friction overrides later switch on.
 */
using UnityEngine;
using System.Collections.Generic;
public class UnitPirates : BaseUnit
{
    private const float JUMP_POWER = 1.5f;
    /// <summary>
    /// Attack pose indices start at 10. SubDoAttack sets them with ChangePic, and the other
    /// overrides compare GetPicIndex against them.
    /// </summary>
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BR = 13;
    private const int PIC_IDX_ATK_B = 14;
    /// <summary>
    /// Pose used when the sideways attack cannot fire because the gun bullet is already out. It
    /// switches the hit effect to PUNCH and the sound to SE_BLOW.
    /// </summary>
    private const int PIC_IDX_ATK_RGUN = 15;
    /// <summary>
    /// Each pool holds one item, so a second shell, gun shot or aqua ball cannot start until the
    /// first is disabled again.
    /// </summary>
    private const int MAX_SHELL_NUM = 1;
    private const int MAX_GUN_NUM = 1;
    private const int MAX_AQUA_BALL_NUM = 1;

    public GameObject PREFAB_SHELL;
    public GameObject PREFAB_GUN;
    public GameObject PREFAB_AQUA_BALL;
    /// <summary>
    /// Pools stay null until the first Get call. That is why the update and death handlers check
    /// for null before looping.
    /// </summary>
    private List<BulletShell> mShellList;
    private List<BulletGun> mGunList;
    private List<BulletAquaBall> mAquaBallList;

    protected override void SubInitUnit()
    {
    }
    
    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.PIRATES;
    }

    protected override void SubUnitUpdate(float deltaTime)
    {
        if (null != mShellList)
        {
            foreach (BulletShell bullet  in mShellList)
            {
                bullet.UpdateObj(deltaTime);
            }
        }
        if (null != mGunList)
        {
            foreach (BulletGun bullet  in mGunList)
            {
                bullet.UpdateObj(deltaTime);
            }
        }
        if (null != mAquaBallList)
        {
            foreach (BulletAquaBall bullet  in mAquaBallList)
            {
                bullet.UpdateObj(deltaTime);
            }
        }
    }

    /// <summary>
    /// Disabling every pooled projectile returns them to the free state that the Get methods look
    /// for.
    /// </summary>
    protected override void SubDoDeathAction()
    {
        if (null != mShellList)
        {
            foreach (BulletShell bullet  in mShellList)
            {
                bullet.SetObjEnable(false);
            }
        }
        if (null != mGunList)
        {
            foreach (BulletGun bullet  in mGunList)
            {
                bullet.SetObjEnable(false);
            }
        }
        if (null != mAquaBallList)
        {
            foreach (BulletAquaBall bullet  in mAquaBallList)
            {
                bullet.SetObjEnable(false);
            }
        }
    }

    protected override int SubGetNowBodyPower()
    {
        // The damage pose deals no body damage; every other picture uses the full attack power from the
        // unit parameters.
        switch (GetPicIndex())
        {
            case POSE_IDX_DAMAGE :
                return 0;
        }
        return GetParam().mAttackPower;
    }

    /// <summary>
    /// Only the gun-less dash pose counts as a punch. Every other picture reports a slash.
    /// </summary>
    protected override EffectId.ID SubGetNowAttackEffect()
    {
        if (PIC_IDX_ATK_RGUN == GetPicIndex())
        {
            return EffectId.ID.PUNCH;
        }
        return EffectId.ID.SLASH;
    }

    protected override SoundId.ID SubGetNowAttackSound()
    {
        if (PIC_IDX_ATK_RGUN == GetPicIndex())
        {
            return SoundId.ID.SE_BLOW;
        }
        return SoundId.ID.SE_SLASH;
    }

    /// <summary>
    /// Turns a sling direction and its power into a pose, movement and at most one projectile. For
    /// TOP with powerY 0.8, the jump request is 0.8 × 1.5 = 1.2. The half-strength walk follows
    /// only when DoUnitJump reports success.
    /// </summary>
    protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
    {
        switch (dir)
        {
            case SlingDirectionId.ID.TOP :
                if (DoUnitJump(powerY * JUMP_POWER))
                {
                    DoWalk(powerX * 0.5f);
                }
                ChangePic(PIC_IDX_ATK_T);
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_M);
                break;
            case SlingDirectionId.ID.TOP_RIGHT :
                // The diagonal jump is 1.1 times the straight one and keeps the full horizontal
                // power.
                if (DoUnitJump(powerY * JUMP_POWER * 1.1f))
                {
                    DoWalk(powerX * 1.0f);
                }
                ChangePic(PIC_IDX_ATK_TR);
                AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
                break;
            case SlingDirectionId.ID.RIGHT :
                // With a free gun bullet, the unit hops by 0.3 and walks back with 30% of powerX
                // reversed. The shot starts 0.06 ahead in the facing direction and 0.045 up;
                // facing left at x = 1.0, it starts at 0.94.
                if (IsAbleShootGun())
                {
                    ChangePic(PIC_IDX_ATK_R);
                    DoJump(0.3f);
                    DoWalk(powerX * -0.3f);
                    ShootGun(IsLeft(), GetPosX() + 0.06f * (IsLeft() ? -1 : 1), GetPosY() + 0.045f);
                }
                else
                {
                    // Without a free bullet the unit dashes instead, at 1.2 × powerX on the ground
                    // and 1.0 × in the air.
                    ChangePic(PIC_IDX_ATK_RGUN);
                    DoWalk(powerX * (IsJumping() ? 1.0f : 1.2f));
                }
                break;
            case SlingDirectionId.ID.BOTTOM_RIGHT :
                ChangePic(PIC_IDX_ATK_BR);
                // The walk always carries 0.4 in the facing direction plus a quarter of powerX, so
                // the move advances even when powerX is zero. The shell is thrown only if the
                // single pooled shell is free.
                DoWalk(0.4f * (IsLeft() ? -1 : 1) + powerX * 0.25f);
                if (IsAbleShootShell())
                {
                    ShootShell((IsLeft() ? 0.95f : -0.95f), 0.1f, powerX * JUMP_POWER, powerY * -1.7f);
                }
                break;
            case SlingDirectionId.ID.BOTTOM :
                ChangePic(PIC_IDX_ATK_B);
                // The straight-down move sets the walk to 0.
                DoWalk(0f);
                if (IsAbleShootAquaBall())
                {
                    // The aqua ball starts 0.01 behind the unit and 0.02 below it, and takes
                    // powerY unchanged. The unit's own jump uses powerY × 1.5 × -0.7 = -1.05 ×
                    // powerY, the opposite sign. Without a free ball, neither the throw nor the
                    // jump happens.
                    ShootAquaBall(GetPosX() + 0.01f * (IsLeft() ? 1 : -1), GetPosY() - 0.02f, 0f, powerY);
                    DoJump(powerY * JUMP_POWER * -0.7f);
                }
                break;
        }
    }

    /// <summary>
    /// Charging, and any pose not listed (including the downward and gun-less dash poses), use
    /// CHARGING_LAND_FRICTION. The listed poses override it, from 20 for the diagonal jump down to
    /// 2 for the shell pose.
    /// </summary>
    protected override float SubGetLandFriction()
    {
        if (IsCharging())
        {
            return CHARGING_LAND_FRICTION;
        }
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_T :
                return 8f;
            case PIC_IDX_ATK_TR :
                return 20f;
            case PIC_IDX_ATK_R :
                return 5f;
            case PIC_IDX_ATK_BR :
                return 2f;
        }
        return CHARGING_LAND_FRICTION;
    }
    
    /// <summary>
    /// Starts a new charge only when IsAbleNextCpuCharge allows it, aimed at the enemy angle with
    /// random variation. A fresh random wait of 0.3 to 0.7 is set on every call.
    /// </summary>
    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        if (IsAbleNextCpuCharge())
        {
            float enemyDeg = GetEnemyPosDeg(enemy);
            // When GetRand is below 0.6, the aim is varied. An angle in (120, 180] is pulled down
            // by up to 60, and one in [0, 60) is pushed up by up to 60. Half of the time, a
            // negative angle is replaced by a random one in -180..180. Angles in [60, 120] stay as
            // they are. Example: 150 with a draw of 0.5 becomes 120.
            if (0.6f > RandomManager.Instance.GetRand())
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
            // The first ChargeStart argument is drawn from 0.2..0.3 and the last is fixed at 1.
            ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), enemyDeg, 1f);
        }
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.7f));
    }

    /// <summary>
    /// Calls GetShell, so asking also builds the pool on first use.
    /// </summary>
    private bool IsAbleShootShell()
    {
        return (null != GetShell());
    }
    
    /// <summary>
    /// Returns false and plays no sound when the pool has no disabled shell.
    /// </summary>
    private bool ShootShell(float posX, float posY, float powerX, float powerY)
    {
        BulletShell shell = GetShell();
        if (null != shell)
        {
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_SHELL);
            shell.Shoot(this, posX, posY, powerX, powerY);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pool instances are parented to this unit at local (0, 0) and disabled at creation, so they
    /// start out free.
    /// </summary>
    private BulletShell GetShell()
    {
        if (null == mShellList)
        {
            mShellList = new List<BulletShell>();
            for (int i = 0; i < (MAX_SHELL_NUM); i++)
            {
                GameObject o = GameObject.Instantiate(PREFAB_SHELL, Vector3.zero, Quaternion.identity);
                o.transform.SetParent(transform);
                MyGameobjectUtil.SetLocalPositionXY(o, 0, 0);
                BulletShell bullet = o.GetComponent<BulletShell>();
                bullet.SetObjEnable(false);
                mShellList.Add(bullet);
            }
        }
        // The first disabled entry wins. Null means every shell is still enabled.
        foreach (BulletShell bullet  in mShellList)
        {
            if (!bullet.IsObjEnable())
            {
                return bullet;
            }
        }
        return null;
    }

    private bool IsAbleShootGun()
    {
        return (null != GetGun());
    }
    
    /// <summary>
    /// GetGun scans from the start and nothing changes after IsAbleShootGun, so both calls get the
    /// same free bullet.
    /// </summary>
    private bool ShootGun(bool leftFlg, float posX, float posY)
    {
        BulletGun gun = GetGun();
        if (null != gun)
        {
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_GUN);
            gun.Shoot(this, leftFlg, posX, posY);
            return true;
        }
        return false;
    }

    private BulletGun GetGun()
    {
        if (null == mGunList)
        {
            mGunList = new List<BulletGun>();
            for (int i = 0; i < (MAX_GUN_NUM); i++)
            {
                GameObject o = GameObject.Instantiate(PREFAB_GUN, Vector3.zero, Quaternion.identity);
                o.transform.SetParent(transform);
                MyGameobjectUtil.SetLocalPositionXY(o, 0, 0);
                BulletGun bullet = o.GetComponent<BulletGun>();
                bullet.SetObjEnable(false);
                mGunList.Add(bullet);
            }
        }
        foreach (BulletGun bullet  in mGunList)
        {
            if (!bullet.IsObjEnable())
            {
                return bullet;
            }
        }
        return null;
    }

    private bool IsAbleShootAquaBall()
    {
        return (null != GetAquaBall());
    }

    /// <summary>
    /// Unlike the shell and gun paths, putting out an aqua ball plays no sound here.
    /// </summary>
    private bool ShootAquaBall(float posX, float posY, float powerX, float powerY)
    {
        BulletAquaBall ball = GetAquaBall();
        if (null != ball)
        {
            ball.Shoot(this, posX, posY, powerX, powerY);
            return true;
        }
        return false;
    }

    private BulletAquaBall GetAquaBall()
    {
        if (null == mAquaBallList)
        {
            mAquaBallList = new List<BulletAquaBall>();
            for (int i = 0; i < (MAX_AQUA_BALL_NUM); i++)
            {
                GameObject o = GameObject.Instantiate(PREFAB_AQUA_BALL, Vector3.zero, Quaternion.identity);
                o.transform.SetParent(transform);
                MyGameobjectUtil.SetLocalPositionXY(o, 0, 0);
                BulletAquaBall bullet = o.GetComponent<BulletAquaBall>();
                bullet.SetObjEnable(false);
                mAquaBallList.Add(bullet);
            }
        }
        foreach (BulletAquaBall bullet  in mAquaBallList)
        {
            if (!bullet.IsObjEnable())
            {
                return bullet;
            }
        }
        return null;
    }
}
