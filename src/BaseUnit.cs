/*
 * Shared behaviour for every unit. It turns sling input (an angle and a power) into charge poses
 * and then an attack handed to a subclass, runs the stagger and blink after damage, and tracks
 * life, combo count and multi-jumps. SubUpdate drives each frame: it ticks the damage counter,
 * fires a pending CPU release, keeps a lazily created shadow under the unit and updates the pooled
 * coins, then calls the subclass hook. Poses are child objects in LIST_POSE that ChangePic
 * switches. mState goes from STAND to CHARGE in InputMove, to ATTACK in InputFinish, and back to
 * STAND on landing, walk stop or recovery.
 */
using UnityEngine;
using System.Collections.Generic;


public class BaseUnit : BaseObj
{
    /// <summary>
    /// Counted in ticks of FLASH_INTERVAL seconds. 18 ticks give 0.9 s of invulnerability, and the
    /// first 6 ticks, down to DAMAGE_FREE_COUNT, are the 0.3 s stagger during which IsDamaging
    /// holds.
    /// </summary>
    private const int DAMAGE_WAIT_COUNT = 18;
    private const int DAMAGE_FREE_COUNT = 12;
    private const float FLASH_INTERVAL = 0.05f;

    /// <summary>
    /// Size of the coin pool that GetFreeCoin builds. While all three coins are in flight, PopCoin
    /// pops nothing.
    /// </summary>
    private const int MAX_COIN_NUM = 3;

    /// <summary>
    /// These are indexes into LIST_POSE, so the inspector list must hold the pose objects in this
    /// order.
    /// </summary>
    protected const int POSE_IDX_STAND = 0;
    protected const int POSE_IDX_ENTRY = 1;
    protected const int POSE_IDX_VICTORY = 2;
    protected const int POSE_IDX_DAMAGE = 3;
    protected const int POSE_IDX_DEATH = 4;
    protected const int POSE_IDX_CHARGE_TOP = 5;
    protected const int POSE_IDX_CHARGE_TOP_RIGHT = 6;
    protected const int POSE_IDX_CHARGE_RIGHT = 7;
    protected const int POSE_IDX_CHARGE_BOTTOM_RIGHT = 8;
    protected const int POSE_IDX_CHARGE_BOTTOM = 9;

    enum STATE
    {
        STAND,
        CHARGE,
        ATTACK,
    }

    public Effect MY_EFFECT;

    public GameObject PREFAB_COIN;
    public GameObject PREFAB_SHADOW;

    public List<GameObject> LIST_POSE;

    protected float CHARGING_LAND_FRICTION = 4.0f;

    STATE mState;
    bool mCpuFlg;
    bool m2pColorFlg;
    int mOrderInLayerValue;

    UnitParamData mParam;
    DamageInfoData mDamageInfo = new DamageInfoData();

    /// <summary>
    /// -1 matches no pose, so the first ChangePic call always applies.
    /// </summary>
    int mPicIndex = -1;
    int mDamageWaitCount;
    float mFlashCount;

    int mLife;
    int mJumpCount;

    float mCpuWaitTime;
    float mCpuChargeTime;
    float mCpuChargeDeg;
    float mCpuChargePower;

    List<BulletCoin> mCoinList;

    Shadow mShadow;
    int mComboNum;

    protected virtual UnitId.ID SubGetUnitId() { return UnitId.ID.ZERO; }
    protected virtual void SubInitUnit() { }
    protected virtual void SubUnitUpdate(float deltaTime) { }

    protected virtual int SubGetNowBodyPower() { return 0; }
    protected virtual EffectId.ID SubGetNowAttackEffect() { return EffectId.ID.ZERO; }
    protected virtual SoundId.ID SubGetNowAttackSound() { return SoundId.ID.SE_ZERO; }

    protected virtual void SubDoDeathAction() { }
    protected virtual void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY) { }
    protected virtual void SubDoCpuAction(BaseUnit enemy) { }

    protected override void SubStart()
    {
        MyGameobjectUtil.SetLocalPositionY(MY_EFFECT.gameObject, 0.11f);
    }

    protected sealed override void SubUpdate(float deltaTime)
    {
        // AddDamage sets mFlashCount to 0, so the first tick happens on the very next update.
        if (mDamageWaitCount > 0) {
            mFlashCount -= deltaTime;
            if (mFlashCount <= 0.0f) {
                mFlashCount = FLASH_INTERVAL;

                // A dead unit's counter stays at DAMAGE_WAIT_COUNT, so IsDamaging and IsMuteki
                // remain true and it never goes back to stand from here.
                if (mLife > 0) {
                    mDamageWaitCount--;
                }

                // Reaching 12 ends the stagger. The unit may act again but stays invulnerable
                // until the count hits 0.
                if (mDamageWaitCount == DAMAGE_FREE_COUNT) {
                    ChangePic(POSE_IDX_STAND);
                    mState = STATE.STAND;
                }

                // Blink: from 17 downward, counts divisible by 3 (15, 12, ..., 3) hide the body
                // for one tick. A count of 0 and a dead unit stay visible.
                BODY_GROUP.SetActive(mDamageWaitCount % 3 != 0 || mDamageWaitCount == 0 || mLife <= 0);
            }
        }

        // The CPU release timer pauses while the unit is staggered and resumes afterwards.
        if (!IsDamaging()) {
            if (mCpuChargeTime > 0.0f) {
                mCpuChargeTime -= deltaTime;
                if (mCpuChargeTime <= 0.0f) {
                    mCpuChargeTime = 0.0f;
                    // Releases using the angle and power that ChargeStart stored.
                    InputFinish(mCpuChargeDeg, mCpuChargePower);
                }
            }
        }

        if (PREFAB_SHADOW != null) {
            // Created on the first update and parented to the unit at its local origin.
            if (mShadow == null) {
                GameObject shadowObj = GameObject.Instantiate(PREFAB_SHADOW, Vector3.zero, Quaternion.identity);
                shadowObj.transform.SetParent(transform);
                MyGameobjectUtil.SetLocalPositionXY(shadowObj, 0.0f, 0.0f);
                mShadow = shadowObj.GetComponent<Shadow>();
            }
            mShadow.UpdateShadow(GetPosX(), GetPosY());
        }

        if (mCoinList != null) {
            // Pooled coins are children of this unit and are advanced from here.
            foreach(BulletCoin coin in mCoinList) {
                coin.UpdateObj(deltaTime);
            }
        }

        SubUnitUpdate(deltaTime);
    }

    protected override void SubLanding(float jumpMoveY)
    {
        // Landing after a killing hit switches to the death pose and cancels any pending CPU
        // release. Otherwise the unit returns to stand unless it is walking, staggered or in the
        // victory pose.
        if (mLife <= 0 && GetPicIndex() == POSE_IDX_DAMAGE) {
            ChangePic(POSE_IDX_DEATH);
            mCpuChargeTime = 0.0f;
            SubDoDeathAction();
        } else if (!IsWalking() && !IsDamaging() && GetPicIndex() != POSE_IDX_VICTORY) {
            ChangePic(POSE_IDX_STAND);
            mState = STATE.STAND;
        }

        // Every landing restores the full set of jumps for DoUnitJump.
        mJumpCount = 0;
    }

    protected override void SubWalkStop()
    {
        // Stopping after an attack ends the ATTACK state, except for a dead unit.
        if (mState == STATE.ATTACK && mLife > 0) {
            ChangePic(POSE_IDX_STAND);
            mState = STATE.STAND;
        }
    }

    /// <summary>
    /// Clears the damage info and the blink and shows the body. Life is refilled only when asked,
    /// so life can carry over between calls.
    /// </summary>
    public void InitUnit(bool lifeRecovery)
    {
        mDamageInfo.InitDamageInfo();

        mDamageWaitCount = 0;
        mFlashCount = 0.0f;
        BODY_GROUP.SetActive(true);

        if (lifeRecovery) {
            mLife = GetParam().mMaxLife;
        }

        SubInitUnit();

        ChangePic(POSE_IDX_STAND);
    }

    public void ChangeStandPose()
    {
        ChangePic(POSE_IDX_STAND);
    }

    public void ChangeEntryPic()
    {
        ChangePic(POSE_IDX_ENTRY);
    }

    public void SetOrderInLayerValue(int value)
    {
        mOrderInLayerValue = value;
    }

    public void SetCpuFlg(bool flg)
    {
        mCpuFlg = flg;
    }

    public bool IsCpu()
    {
        return mCpuFlg;
    }

    public void Set2pColorFlg(bool flg)
    {
        // Recolours only when the flag changes. Since it starts false, a first call with false
        // leaves the sprites untouched. Poses without a SpriteRenderer are skipped.
        if (m2pColorFlg != flg) {
            foreach(GameObject obj in LIST_POSE) {
                SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
                if (renderer != null) {
                    renderer.color = ColorMaster.GetColor(flg ? ColorId.ID.THEME_COLOR_2P : ColorId.ID.THEME_COLOR_1P);
                }
            }
        }

        m2pColorFlg = flg;
    }

    public UnitParamData GetParam()
    {
        // Looked up once from the subclass's unit id and then cached.
        if (mParam == null) {
            mParam = UnitParamMaster.GetParam(SubGetUnitId());
        }
        return mParam;
    }

    public DamageInfoData GetDamageInfo()
    {
        return mDamageInfo;
    }

    public void InputMove(float deg, float power)
    {
        // A weak pull shows the stand pose without changing mState.
        if (power < GameConst.SLING_POWER_THRESHOLD) {
            ChangePic(POSE_IDX_STAND);
            return;
        }

        mState = STATE.CHARGE;

        // Angles beyond ±90 point left, and CalcSlingDirection picks a right-side pose for them.
        // For example, 150° faces left with the top-right charge pose. Unlike InputFinish, this
        // method uses deg as given.
        SetLeftFlg(deg < -90 || 90 < deg);

        switch(CalcSlingDirection(deg)) {
        case SlingDirectionId.ID.TOP:
            ChangePic(POSE_IDX_CHARGE_TOP);
            break;
        case SlingDirectionId.ID.TOP_RIGHT:
            ChangePic(POSE_IDX_CHARGE_TOP_RIGHT);
            break;
        case SlingDirectionId.ID.RIGHT:
            ChangePic(POSE_IDX_CHARGE_RIGHT);
            break;
        case SlingDirectionId.ID.BOTTOM_RIGHT:
            ChangePic(POSE_IDX_CHARGE_BOTTOM_RIGHT);
            break;
        case SlingDirectionId.ID.BOTTOM:
            ChangePic(POSE_IDX_CHARGE_BOTTOM);
            break;
        }
    }

    public void InputFinish(float deg, float power)
    {
        // Wraps the angle into (-180, 180]. 270 gives 3870 % 360 = 270, which becomes -90. -200
        // gives 3400 % 360 = 160.
        deg = (deg + 3600) % 360;
        if(deg > 180.0f)
        {
            deg -= 360.0f;
        }
        SlingDirectionId.ID dir = CalcSlingDirection(deg);

        if (power < GameConst.SLING_POWER_THRESHOLD) {
            // A weak release during an attack does not cancel the attack.
            if (!IsAttacking()) {
                ChangePic(POSE_IDX_STAND);
                mState = STATE.STAND;
            }
        } else {
            mState = STATE.ATTACK;

            // Splits power into x and y parts. For example, deg 90 with power 1 gives about (0,
            // 1), and deg 180 gives (-1, 0).
            SubDoAttack(dir, Mathf.Cos(deg * Mathf.Deg2Rad) * power, Mathf.Sin(deg * Mathf.Deg2Rad) * power);
        }
    }

    public void DoCpuAction(BaseUnit enemy, float deltaTime)
    {
        // While waiting, the timer only counts down and the enemy is not examined.
        if (mCpuWaitTime > 0.0f) {
            mCpuWaitTime -= deltaTime;
            return;
        }

        if (!enemy.IsLive()) {
            return;
        }

        SubDoCpuAction(enemy);
    }

    public int GetNowBodyPower()
    {
        return SubGetNowBodyPower();
    }

    public EffectId.ID GetNowAttackEffect()
    {
        return SubGetNowAttackEffect();
    }

    public SoundId.ID GetNowAttackSound()
    {
        return SubGetNowAttackSound();
    }

    public void SetLifeValue(int value)
    {
        mLife = value;

        // Capped at the maximum life from GetParam.
        if(mLife > GetParam().mMaxLife)
        {
            mLife = GetParam().mMaxLife;
        }
    }

    public void SetLifeRatio(float ratio)
    {
        if (ratio < 0.0f) {
            mLife = 0;
        } else {
            // Rounds to the nearest integer. With max life 100, ratio 0.336 gives 34. A negative
            // ratio gives 0.
            mLife = (int)(GetParam().mMaxLife * ratio + 0.5f);
        }
    }

    public int GetLife()
    {
        return mLife;
    }

    public float GetLifeRatio()
    {
        // The float cast keeps fractions, so 50 of 100 gives 0.5 rather than 0.
        return (float)mLife / GetParam().mMaxLife;
    }

    public void AddDamage(int damage, bool attackerLeftFlg, EffectId.ID effect, SoundId.ID sound)
    {
        // Zero or negative damage changes nothing: no pose, blink, combo reset or coin.
        if (damage <= 0) {
            return;
        }

        Debug.Log("beldelor dmg : " + damage);

        mLife -= damage;
        if (mLife < 0) {
            mLife = 0;
        }

        ChangePic(POSE_IDX_DAMAGE);

        // Restarts the 18-tick stagger and blink even if one is already running.
        mDamageWaitCount = DAMAGE_WAIT_COUNT;
        mFlashCount = 0.0f;

        // Taking a hit resets this unit's combo count.
        mComboNum = 0;

        // DoBlow receives the opposite of the attacker's left flag.
        DoBlow(!attackerLeftFlg);

        MY_EFFECT.PlayEffect(effect, ColorId.ID.ZERO, true);

        if (sound != SoundId.ID.SE_ZERO) {
            AudioManager.Instance.PlayOneShotSe(sound);
        }

        // Each hit tries to pop one pooled coin at the unit's position.
        if (PREFAB_COIN != null) {
            PopCoin(GetPosX(), GetPosY());
        }

        // 被ダメ情報の登録
        mDamageInfo.SetDamageInfo(damage);
    }

    public void AddCoin(int value)
    {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_COIN);
        MY_EFFECT.PlayEffect(EffectId.ID.PUNCH, ColorId.ID.ZERO, true);
        Global.Instance.GetPlaySD().AddScoreDetailValue(ScoreDetailId.ID.COIN, value);
    }

    public void AddCombo()
    {
        // The combo count is capped at 99.
        if (mComboNum < 99) {
            mComboNum++;
        }
    }

    public int GetComboNum()
    {
        return mComboNum;
    }

    public bool IsVictory()
    {
        return GetPicIndex() == POSE_IDX_VICTORY;
    }

    public bool IsEntry()
    {
        return GetPicIndex() == POSE_IDX_ENTRY;
    }

    public bool IsDamaging()
    {
        // True for counts 13 to 18, which are the first 6 ticks after a hit.
        return mDamageWaitCount > DAMAGE_FREE_COUNT;
    }

    public bool IsMuteki()
    {
        // True for the whole 18-tick window, including the recovered phase after the stagger.
        return mDamageWaitCount > 0;
    }

    public bool IsLive()
    {
        return mLife > 0;
    }

    public void DoUnitRemove()
    {
        Destroy(gameObject);
    }

    public bool IsAbleUnitJump()
    {
        return mJumpCount < GetParam().mMaxJumpNum;
    }

    public bool DoUnitJump(float jumpPower)
    {
        // Positive power counts jumps: a jump from the ground sets the count to 1, each air jump
        // adds 1, and at mMaxJumpNum the jump is refused. With a maximum of 2: ground gives 1, air
        // gives 2, and the next air jump returns false. Non-positive power goes to DoJump
        // uncounted.
        if (jumpPower > 0.0f) {
            if (IsJumping()) {
                if (mJumpCount >= GetParam().mMaxJumpNum) {
                    return false;
                }
                
                mJumpCount++;
            } else {
                mJumpCount = 1;
            }

            DoJump(jumpPower);
        } else {
            DoJump(jumpPower);
        }

        return true;
    }

    public void DoGutsPose()
    {
        // Victory pose with a stop and a hop of 1.2. SubLanding keeps this pose on touchdown.
        ChangePic(POSE_IDX_VICTORY);

        DoWalk(0.0f);
        DoJump(1.2f);
    }

    public bool IsStanding()
    {
        return mState == STATE.STAND;
    }

    public bool IsCharging()
    {
        return mState == STATE.CHARGE;
    }

    public bool IsAttacking()
    {
        return mState == STATE.ATTACK;
    }

    protected int GetPicIndex()
    {
        return mPicIndex;
    }

    protected void ChangePic(int index)
    {
        // Because a repeat is skipped, a new mOrderInLayerValue only takes effect at the next
        // actual pose change.
        if (mPicIndex == index) {
            return;
        }
        mPicIndex = index;
        
        // Exactly one pose is active afterwards. An index outside the list hides them all.
        for(int i = 0; i < LIST_POSE.Count; i++) {
            if (i == index) {
                LIST_POSE[i].SetActive(true);
                LIST_POSE[i].GetComponent<SpriteRenderer>().sortingOrder = mOrderInLayerValue;
            } else {
                LIST_POSE[i].SetActive(false);
            }
        }
    }

    protected void SetCpuWaitTime(float time)
    {
        mCpuWaitTime = time;
    }

    protected void DoLookEnemy(BaseUnit enemy)
    {
        SetLeftFlg(enemy.GetPosX() < GetPosX());
    }

    protected float GetEnemyDistance(BaseUnit enemy)
    {
        return Mathf.Abs(GetPosX() - enemy.GetPosX());
    }

    protected float GetEnemyPosDeg(BaseUnit enemy)
    {
        // Angle to the enemy in degrees: 0 is to the right, 90 straight above, ±180 to the left.
        // This is the same convention that InputMove and InputFinish use.
        return Mathf.Atan2(enemy.GetPosY() - GetPosY(), enemy.GetPosX() - GetPosX()) * Mathf.Rad2Deg;
    }

    protected bool IsAbleNextCpuCharge()
    {
        // Ready only when no release is pending, no wait time remains and the unit is not
        // staggered.
        return mCpuChargeTime <= 0.0f && mCpuWaitTime <= 0.0f && !IsDamaging();
    }

    protected void ChargeStart(float time, float deg, float power = 1f)
    {
        mCpuChargeTime = time;
        mCpuChargeDeg = deg;
        mCpuChargePower = power;

        // Shows the charge pose now. SubUpdate calls InputFinish once the time runs out.
        InputMove(deg, power);
    }

    protected bool PopCoin(float posX, float posY)
    {
        BulletCoin obj = GetFreeCoin();
        if(obj != null)
        {
            // For GetRand values from 0 to 1, the coin gets an x speed between 0.3 and -0.3 and an
            // upward speed between 1.0 and 1.4.
            obj.Pop(this, posX, posY, 0.3f - RandomManager.Instance.GetRand() * 0.6f, 1.0f + RandomManager.Instance.GetRand() * 0.4f);
            return true;
        }
        return false;
    }

    private SlingDirectionId.ID CalcSlingDirection(float deg)
    {
        SlingDirectionId.ID dir = SlingDirectionId.ID.ZERO;
        // TOP covers 67.5 to 112.5. The wider band from 22.5 to 157.5 around it is TOP_RIGHT, so
        // both upper diagonals share that result, and the lower side works the same way.
        // Everything else, near 0 or ±180, is RIGHT. For example, 30 gives TOP_RIGHT, 170 gives
        // RIGHT and -100 gives BOTTOM.
        if (67.5f <= deg && deg <= 112.5f) {
            dir = SlingDirectionId.ID.TOP;
        } else if (22.5f <= deg && deg <= 157.5f) {
            dir = SlingDirectionId.ID.TOP_RIGHT;
        } else if (-112.5f <= deg && deg <= -67.5f) {
            dir = SlingDirectionId.ID.BOTTOM;
        } else if (-157.5f <= deg && deg <= -22.5f) {
            dir = SlingDirectionId.ID.BOTTOM_RIGHT;
        } else {
            dir = SlingDirectionId.ID.RIGHT;
        }

        return dir;
    }

    private BulletCoin GetFreeCoin()
    {
        if (PREFAB_COIN != null) {
            // Built on first use as three disabled coins parented to the unit at its local origin.
            if (mCoinList == null) {
                mCoinList = new List<BulletCoin>();
                for(int i = 0; i < MAX_COIN_NUM; i++) {
                    GameObject obj = GameObject.Instantiate(PREFAB_COIN, Vector3.zero, Quaternion.identity);
                    obj.transform.SetParent(transform);
                    MyGameobjectUtil.SetLocalPositionXY(obj, 0.0f, 0.0f);
                    BulletCoin com = obj.GetComponent<BulletCoin>();
                    com.SetObjEnable(false);
                    mCoinList.Add(com);
                }
            }

            // Returns the first coin not in flight. Returns null when all coins are busy or no
            // coin prefab is set.
            foreach(BulletCoin com in mCoinList) {
                if (!com.IsObjEnable()) {
                    return com;
                }
            }
        }

        return null;
    }
}
