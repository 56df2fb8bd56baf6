/*
 * Applies body-contact damage between units. It finds the attacking unit three parents above this
 * collider and the touched unit two parents above the other collider. When they differ and the
 * target is not invulnerable, it layers the attacker on top, credits a combo and applies the
 * attacker's current body power, effect and sound.
 */
using UnityEngine;

public class UnitBodyAttackCollider : MonoBehaviour
{
    BaseUnit mUser;

	void OnTriggerEnter2D(Collider2D collision)
    {
        // とりあえずこのスクリプトは親の親にあるべき
        if (mUser == null)
        {
            // The user is searched for and cached on the first trigger that finds it. Until then,
            // every trigger repeats the search and exits.
            Transform transParent0 = this.gameObject.transform.parent;
            if (transParent0 != null)
            {
                Transform transParent1 = transParent0.parent;
                if (transParent1 != null)
                {
                    Transform transParent2 = transParent1.parent;
                    if (transParent2 != null)
                    {
                        BaseUnit user = transParent2.gameObject.GetComponent<BaseUnit>();
                        if (user != null)
                        {
                            mUser = user;
                        }
                    }
                }
            }
        }
        if (mUser == null)
        {
            return;
        }


        Transform transTargetParent0 = collision.gameObject.transform.parent;
        if (transTargetParent0 != null)
        {
            Transform transTargetParent1 = transTargetParent0.parent;
            if (transTargetParent1 != null)
            {
                // A unit never damages itself, and invulnerable targets are skipped entirely,
                // without layering or combo.
                BaseUnit target = transTargetParent1.gameObject.GetComponent<BaseUnit>();
                // 自身以外の指定した攻撃が当たった
                if ( (target != null) && (mUser != target) )
                {
                    if (!target.IsMuteki()) // 当たる側が無敵状態じゃなくて
                    {
                        // The attacker's sorting order is set above the target's, so the attacker
                        // draws in front during the hit.
                        mUser.SetOrderInLayerValue(1);
                        target.SetOrderInLayerValue(0);

                        mUser.AddCombo();
                        // Damage is whatever the attacker's current picture gives, so the damage pose
                        // registers a hit and a combo but deals zero power.
                        target.AddDamage(mUser.GetNowBodyPower(), mUser.IsLeft() , mUser.GetNowAttackEffect() , mUser.GetNowAttackSound());
                    }
                }
            }
        }
    }
}
