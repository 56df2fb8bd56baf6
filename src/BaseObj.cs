/*
 * Provides the shared movement model for on-field objects, keeping position on BODY_GROUP's local
 * transform with y 0 as the ground. UpdateObj, given the frame's deltaTime, applies gravity while
 * y is above 0, slows the horizontal walk speed by friction while grounded, clamps X to the field
 * unless the subclass allows leaving it, and then calls SubUpdate. DoJump, DoWalk and DoBlow only
 * set speeds, and the motion happens in later UpdateObj calls. Unity's Awake and Start, and the
 * once-per-second UpdateObjBySec, forward to overridable Sub* hooks.
 */
using UnityEngine;

public class BaseObj : MonoBehaviour
{
    //基準ポイント
    public GameObject BODY_GROUP;

    //左向きかどうか
    private bool mLeftFlg;

    //横移動値
    private float mWalkMoveX;

    //縦移動値
    private float mJumpMoveY;

    void Awake()
    {
        SubAwake();
    }

    // Use this for initialization
    void Start()
    {
        SubStart();
    }

    //---------------------------
    //オブジェ有効無効
    //---------------------------
    public void SetObjEnable(bool flg)
    {
        gameObject.SetActive(flg);
    }
    public bool IsObjEnable()
    {
        return gameObject.activeInHierarchy;
    }

    //---------------------------
    //オブジェ更新
    //---------------------------
    public void UpdateObj(float deltaTime)
    {
        // Inactive objects, including those under an inactive parent, skip all movement and hooks.
        if (!IsObjEnable())
        {
            return;
        }

        //ジャンプ中のZ軸移動
        if (GetPosY() > 0)
        {
			// Speed falls by gravity times the subclass ratio; e.g. with GRAVITY times the ratio
			// equal to 2 and deltaTime 0.1, a jump speed of 0.5 becomes 0.3 and y rises by 0.03.
			mJumpMoveY -= GameConst.GRAVITY * SubGetGravityRatio() * deltaTime;
            // Clamping at 0 lets a falling object stop exactly on the ground, which the equality
            // check below relies on.
            AddPosY(mJumpMoveY * deltaTime, true);

            //接地判定
            if (GetPosY() == 0)
            {
                // Receives the speed at touchdown, which is negative; mJumpMoveY itself is not
                // reset here.
                SubLanding(mJumpMoveY);
            }
        }

        //WALK移動中
        if (mWalkMoveX > 0)
        {
            //接地中に地面の摩擦力で減速
            if (GetPosY() <= 0)
            {
                // Friction applies only on the ground; e.g. speed 0.2, friction 1 and deltaTime
                // 0.1 leave 0.1.
                mWalkMoveX -= SubGetLandFriction() * deltaTime;
            }

            //停止判定
            if (mWalkMoveX <= 0)
            {
                // Snapping to 0 keeps friction from overshooting into the opposite direction.
                mWalkMoveX = 0;
                SubWalkStop();
            }

            //X軸移動
            AddPosX(deltaTime * mWalkMoveX, !IsAbleGoOutside());
        }
        else if (mWalkMoveX < 0)
        {
            //接地中に地面の摩擦力で減速
            if (GetPosY() <= 0)
            {
                // The mirror of the branch above: friction raises a leftward speed toward 0.
                mWalkMoveX += SubGetLandFriction() * deltaTime;
            }

            //停止判定
            if (mWalkMoveX >= 0)
            {
                mWalkMoveX = 0;
                SubWalkStop();
            }

            //X軸移動
            AddPosX(deltaTime * mWalkMoveX, !IsAbleGoOutside());
        }



        // The subclass update runs after the built-in jump and walk movement.
        SubUpdate(deltaTime);
    }

    //-----------------------------------
    //1秒ごと更新
    //-----------------------------------
    public void UpdateObjBySec()
    {
        if (!IsObjEnable())
        {
            return;
        }

        SubUpdateBySec();
    }

    //---------------------------
    //左向きフラグ
    //---------------------------
    public void SetLeftFlg(bool flg)
    {
        mLeftFlg = flg;

        //左向き
        Vector2 scale = BODY_GROUP.transform.localScale;
        // Sets the X scale to exactly -1 or 1, so any other X scale on BODY_GROUP is overwritten.
        scale.x = flg ? -1 : 1;
        BODY_GROUP.transform.localScale = scale;
    }

    //---------------------------
    //左向きかどうか
    //---------------------------
    public bool IsLeft()
    {
        return mLeftFlg;
    }

    //---------------------------
    //座標
    //---------------------------
    public float GetPosX()
    {
        return BODY_GROUP.transform.localPosition.x;
    }
    public float GetPosY()
    {
        return BODY_GROUP.transform.localPosition.y;
    }
    public void SetPosX(float posX)
    {
        Vector2 pos = BODY_GROUP.transform.localPosition;
        pos.x = posX;
        BODY_GROUP.transform.localPosition = pos;
    }
    public void SetPosY(float posY)
    {
        Vector2 pos = BODY_GROUP.transform.localPosition;
        pos.y = posY;
        BODY_GROUP.transform.localPosition = pos;
    }
    public void AddPosX(float addValue, bool limitStop)
    {
        Vector2 pos = BODY_GROUP.transform.localPosition;
        pos.x += addValue;
        if (limitStop)
        {
            // Clamping happens after the add, so a large step lands on the field edge instead of
            // being rejected.
            if (pos.x < GameConst.FIELD_LEFT_X)
            {
                pos.x = GameConst.FIELD_LEFT_X;
            }
            else if (pos.x > GameConst.FIELD_RIGHT_X)
            {
                pos.x = GameConst.FIELD_RIGHT_X;
            }
        }
        BODY_GROUP.transform.localPosition = pos;
    }
    public void AddPosY(float addValue, bool limitStop)
    {
        Vector2 pos = BODY_GROUP.transform.localPosition;
        pos.y += addValue;
        // Only a floor at 0 is enforced; there is no upper limit.
        if (limitStop && pos.y < 0)
        {
            pos.y = 0;
        }
        BODY_GROUP.transform.localPosition = pos;
    }

    //---------------------------
    //ジャンプ中かどうか
    //---------------------------
    public float GetJumpMoveY()
    {
        return mJumpMoveY;
    }
    public void DoJump(float jumpPower)
    {
        mJumpMoveY = jumpPower;

        //ジャンプ開始判定
        if (GetPosY() <= 0)
        {
            // A grounded object is lifted just above 0 so UpdateObj's y > 0 check starts the jump;
            // without it the jump speed would never be applied.
            SetPosY(0.001f);
        }
    }
    public bool IsJumping()
    {
        // Jumping is judged from height alone, not from mJumpMoveY.
        return GetPosY() > 0;
    }

    //---------------------------
    //移動値
    //---------------------------
    public float GetWalkMoveX()
    {
        return mWalkMoveX;
    }
    public void DoWalk(float walkPower)
    {
        mWalkMoveX = walkPower;
    }
    public bool IsWalking()
    {
        // Any nonzero speed, of either sign, counts as walking.
        return (mWalkMoveX != 0);
    }

    //---------------------------
    //ぶっ飛ばされ
    //---------------------------
    public void DoBlow(bool leftFlg)
    {
        SetLeftFlg(leftFlg);
        // Speeds are cleared first, and DoWalk and DoJump then set the new ones.
        mWalkMoveX = 0;
        mJumpMoveY = 0;
        // The push goes against the facing direction: facing left gives +0.2, which moves right.
        DoWalk(0.2f * (IsLeft() ? 1 : -1));
        DoJump(0.5f);
    }

    //---------------------------
    //感電
    //---------------------------
    public void DoCollision()
    {
    }

    //---------------------------
    //固有処理
    //---------------------------
    protected virtual void SubAwake()
    {
    }
    protected virtual void SubStart()
    {
    }
    protected virtual void SubUpdate(float deltaTime)
    {

    }

    //-----------------------------------
    //1秒ごと更新
    //-----------------------------------
    protected virtual void SubUpdateBySec()
    {
    }

    //外を動けるフラグ
    protected virtual bool IsAbleGoOutside()
    {
        // False means walking is clamped between FIELD_LEFT_X and FIELD_RIGHT_X.
        return false;
    }

    //着地した瞬間
    protected virtual void SubLanding(float jumpMoveY)
    {
    }
    //WALK停止時
    protected virtual void SubWalkStop()
    {
    }

    //重力の割合
    protected virtual float SubGetGravityRatio()
    {
        // Multiplier on GameConst.GRAVITY; 0 disables falling.
        return 1;
    }

    //接地時の摩擦力の割合
    protected virtual float SubGetLandFriction()
    {
        // Subtracted per second from the walk speed while grounded.
        return 1;
    }
}
