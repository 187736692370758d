/*
 * Drives a 2D arrow projectile: InitData sets owner role and damage and clears both flags, Shot
 * launches it under gravity, Update turns it along its velocity while flying, and
 * CompleteCollision stops it the first time it is called. The getters expose the flags, role and
 * damage, and FollowTarget reparents the arrow to a given transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowCtrl : MonoBehaviour
{
    /// <summary>
    /// 伤害值
    /// </summary>
    private int _hitVal;

    private bool _isCollision;

    private bool _isShot;

    private RoleType _roleEnum;

    [SerializeField]
    private List<GameObject> EffectList;

    [SerializeField]
    private Rigidbody2D Rigidbody2D;

    public bool IsCollision
    {
        get { return _isCollision; }
    }

    public bool IsShot
    {
        get { return _isShot; }
    }

    public RoleType RoleEnum
    {
        get { return _roleEnum; }
    }

    public int HitVal
    {
        get { return _hitVal; }
    }

    public void InitData(RoleType roleType, int hitVal)
    {
        _isCollision = false;
        _isShot = false;
        _roleEnum = roleType;
        _hitVal = hitVal;
    }

    /// <summary>
    /// Later calls return early, so the arrow is halted only once; with success true the body turns
    /// kinematic and stays where it stopped.
    /// </summary>
    public void CompleteCollision(bool success = false)
    {
        if (this._isCollision)
        {
            return;
        }
        this._isCollision = true;
        this._isShot = false;
        if (this.Rigidbody2D != null)
        {
            this.Rigidbody2D.velocity = Vector2.zero;
            this.Rigidbody2D.isKinematic = success;
        }
    }

    public void SetEffectState(bool state)
    {
        this.EffectList.ForEach(m => m.SetActive(state));
    }

    public void Shot(Vector2 vecSpeed)
    {
        this._isShot = true;
        if (this.Rigidbody2D != null)
        {
            Rigidbody2D.gravityScale = 1;
            Rigidbody2D.velocity = vecSpeed;
            // Detaching makes the arrow move in world space, independent of its former parent.
            transform.SetParent(null);
        }
    }

    private void Update()
    {
        // The zero-velocity check keeps LookRotation from getting an empty direction.
        if (_isShot && this.Rigidbody2D != null && Rigidbody2D.velocity != Vector2.zero)
        {
            this.transform.rotation = Quaternion.LookRotation(Rigidbody2D.velocity);
        }
    }

    public void FollowTarget(Transform tran)
    {
        Debug.Log(this.gameObject.name);
        this.transform.SetParent(tran);
    }

    public void FixedUpdate()
    {
        // An arrow falling below y = -10 is destroyed.
        if (this.transform.position.y < -10)
        {
            Destroy(this.gameObject);
        }
    }
}
