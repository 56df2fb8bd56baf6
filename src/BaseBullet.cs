/*
 * Moves a fired projectile at a fixed per-second speed set through SetFlyMove, mirrored
 * horizontally when it faces left, and exposes its hit properties through public getters that each
 * forward to a protected Sub* hook with a neutral default. BaseObj.UpdateObj drives it each frame
 * and calls the sealed SubUpdate, so subclasses add per-frame behavior only through
 * SubBulletUpdate. Callers run InitBullet first, which activates the object and clears the speed,
 * and subclasses then call SetFlyMove. The parameter data is looked up once by the subclass's
 * bullet ID and kept on the instance.
 */
using UnityEngine;

public class BaseBullet : BaseObj
{
    //パラメータ
    private BulletParamData mParam;

    //放ったユニット
    private BaseUnit mUser;

    //追加飛距離
    private float mFlyMoveX;
    private float mFlyMoveY;

    protected sealed override void SubUpdate(float deltaTime)
    {
        //移動
        Vector2 pos = BODY_GROUP.transform.localPosition;

        // The X speed is given as if facing right, and facing left negates it; e.g. speed 10,
        // deltaTime 0.1, facing left moves X by -1.
        pos.x += mFlyMoveX * deltaTime * (IsLeft() ? -1 : 1);
        pos.y += mFlyMoveY * deltaTime;

        BODY_GROUP.transform.localPosition = pos;

        // The subclass hook runs after the move, so it sees this frame's new position.
        SubBulletUpdate(deltaTime);
    }

    //----------------------------------------
    //初期化
    //----------------------------------------
    public void InitBullet(BaseUnit user)
    {
        // Activation comes first because UpdateObj skips inactive objects entirely.
        SetObjEnable(true);
        mUser = user;
        // Speeds are cleared so a reused bullet stays still until SetFlyMove is called; mParam is
        // kept as is.
        mFlyMoveX = 0;
        mFlyMoveY = 0;
    }

    //----------------------------------------
    //パラメータ取得
    //----------------------------------------
    public BulletParamData GetParam()
    {
        // Loaded on the first call and cached, so later calls skip the master lookup.
        if (mParam == null)
        {
            // The ID comes from the subclass override; the base version returns ZERO.
            mParam = BulletParamMaster.GetParam(SubGetBulletId());
        }
        return mParam;
    }

    //----------------------------------------
    //放ったユニット取得
    //----------------------------------------
    public BaseUnit GetUser()
    {
        return mUser;
    }

    //----------------------------------------
    //当たり判定有効か
    //----------------------------------------
    public bool IsAbleHit()
    {
        return SubIsAbleHit();
    }

    //----------------------------------------
    //威力取得
    //----------------------------------------
    public int GetDamagePower()
    {
        return SubGetDamagePower();
    }

    //----------------------------------------
    //被ダメエフェクト
    //----------------------------------------
    public EffectId.ID GetDamageEffect()
    {
        return SubGetDamageEffect();
    }

    //----------------------------------------
    //被ダメSE
    //----------------------------------------
    public SoundId.ID GetDamageSound()
    {
        return SubGetDamageSound();
    }

    //----------------------------------------
    //対象に与えるヒットリアクション
    //----------------------------------------
    public void DoHitReaction()
    {
        SubDoHitReaction();
    }

    //----------------------------------------
    //当たるとお金か
    //----------------------------------------
    public bool IsMoney()
    {
        return SubIsMoney();
    }

    //---------------------------
    //移動値セット
    //---------------------------
    protected void SetFlyMove(float x, float y)
    {
        mFlyMoveX = x;
        mFlyMoveY = y;
    }

    //---------------------------
    //固有処理
    //---------------------------
    protected virtual BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.ZERO;
    }
    protected virtual void SubBulletUpdate(float deltaTime)
    {
    }
    protected virtual bool SubIsAbleHit()
    {
        return true;
    }
    protected virtual int SubGetDamagePower()
    {
        return 0;
    }
    protected virtual EffectId.ID SubGetDamageEffect()
    {
        return EffectId.ID.ZERO;
    }
    protected virtual SoundId.ID SubGetDamageSound()
    {
        return SoundId.ID.SE_ZERO;
    }
    protected virtual void SubDoHitReaction()
    {
    }
    protected virtual bool SubIsMoney()
    {
        return false;
    }

    //重力の割合セット
    protected override float SubGetGravityRatio()
    {
        // A zero ratio means UpdateObj's gravity step never changes the jump speed, so vertical
        // motion comes from mFlyMoveY unless DoJump or DoBlow set a jump speed.
        return 0;
    }
}
