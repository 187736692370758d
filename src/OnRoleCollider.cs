/*
 * Reports arrow hits on a body part, from both solid and trigger 2D contacts, to the callback
 * given to InitData. A hit counts only if the object is tagged Arrow and its parent holds an
 * ArrowCtrl that is shot and not yet collided.
 */
using System;
using UnityEngine;

public class OnRoleCollider : MonoBehaviour
{
    public BodyType BodyType;
    private Action<ArrowCtrl, OnRoleCollider> OnCollArrow;
    private RoleType RoleType;

    public void InitData(RoleType roleType, Action<ArrowCtrl, OnRoleCollider> onCollArrow)
    {
        RoleType = roleType;
        OnCollArrow = onCollArrow;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        HandArcher(collision.transform);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        HandArcher(collision.transform);
    }

    private void HandArcher(Transform go)
    {
        if (go.CompareTag("Arrow"))
        {
            if (go.parent == null)
            {
                return;
            }

            var arrowCtrl = go.parent.GetComponent<ArrowCtrl>();
            if (arrowCtrl == null || arrowCtrl.IsCollision || !arrowCtrl.IsShot)
            {
                return;
            }

            // Arrows whose RoleEnum matches this collider's role are ignored; until InitData runs,
            // RoleType holds its default value.
            if (RoleType == arrowCtrl.RoleEnum)
            {
                return;
            }

            if (OnCollArrow != null)
            {
                OnCollArrow(arrowCtrl, this);
            }
        }
    }
}
