/*
 * Reports arrow hits on a prop, from both solid and trigger 2D contacts, to the callback given to
 * InitData. CompleteUse then retires the prop so later hits are dropped.
 */
using System;
using UnityEngine;

public class OnPropCollider : MonoBehaviour
{
    public PropType BodyType;
    private Action<ArrowCtrl, OnPropCollider> OnCollArrow;
    private bool IsUseComplete = false;

    public void InitData(Action<ArrowCtrl, OnPropCollider> onCollArrow)
    {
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

    public void CompleteUse(bool hideFlag = false, float timeOut = 0.2f)
    {
        IsUseComplete = true;
        // With hideFlag true the prop vanishes at once; either way it is destroyed after timeOut
        // seconds, 0.2 by default.
        this.gameObject.SetActive(!hideFlag);
        Destroy(this.gameObject, timeOut);
    }

    private void HandArcher(Transform go)
    {
        if (go.CompareTag("Arrow"))
        {
            if (IsUseComplete)
            {
                return;
            }
            // The ArrowCtrl is looked up on the tagged object's parent, so a parentless arrow is
            // ignored.
            if (go.parent == null)
            {
                return;
            }
            var arrowCtrl = go.parent.GetComponent<ArrowCtrl>();
            // Only a shot arrow that has not already collided counts.
            if (arrowCtrl == null || arrowCtrl.IsCollision || (!arrowCtrl.IsShot))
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
