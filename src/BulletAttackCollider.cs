/*
 * Decides what a bullet does when its trigger touches a unit. It finds the owning bullet and the
 * touched unit by walking up fixed parent levels. It ignores hits while the bullet cannot hit yet,
 * has no user, or touches its own user. Money bullets then pay coins, and other bullets damage
 * units that are not invulnerable.
 */
using UnityEngine;

public class BulletAttackCollider : MonoBehaviour {

    private BaseBullet mBullet;

	void OnTriggerEnter2D(Collider2D collision)
    {
        // とりあえず親の親にあるべき
        if(mBullet == null)
        {
            // The bullet is looked up three parents above this collider and then cached. Until one
            // is found, every trigger repeats the search and exits.
            Transform transParent0 = this.gameObject.transform.parent;
            if(transParent0 != null)
            {
                Transform transParent1 = transParent0.parent;
                if (transParent1 != null)
                {
                    Transform transParent2 = transParent1.parent;
                    if (transParent2 != null)
                    {
                        BaseBullet bullet = transParent2.gameObject.GetComponent<BaseBullet>();
                        if (bullet != null)
                        {
                            mBullet = bullet;
                        }
                    }
                }
            }
        }
        if(mBullet == null)
        {
            return;
        }

        // 当たり判定の遅延があるやつは当たり判定を無効
        if (!mBullet.IsAbleHit() || (mBullet.GetUser() == null))
        {
            return;
        }

        // The touched unit is looked up two parents above the collider it entered.
        Transform transTargetParent0 = collision.gameObject.transform.parent;
        if (transTargetParent0 != null)
        {
            Transform transTargetParent1 = transTargetParent0.parent;
            if (transTargetParent1 != null)
            {
                BaseUnit target = transTargetParent1.gameObject.GetComponent<BaseUnit>();
                if ((target != null) && (mBullet.GetUser() != target)) // 自身以外に当たった
                {
                    // お金だったらお金をあげる
                    if(mBullet.IsMoney())
                    {
                        // Money bullets pay coins equal to their damage power and skip the
                        // invulnerability check, so even an invulnerable unit collects them.
                        target.AddCoin(mBullet.GetDamagePower());
                        mBullet.DoHitReaction(); // 当たったので弾のリアクション
                    }
                    else if(!target.IsMuteki()) // 当たる側が無敵状態じゃなくて
                    {
                        // The shooter's combo is credited before the damage, and the bullet reacts
                        // only after the hit has been applied.
                        mBullet.GetUser().AddCombo();
                        target.AddDamage(mBullet.GetDamagePower(), mBullet.IsLeft(), mBullet.GetDamageEffect(), mBullet.GetDamageSound());
                        mBullet.DoHitReaction(); // 当たったので弾のリアクション
                    }
                }
            }
        }
	}
}
