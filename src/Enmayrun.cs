/*
 * Enemy that walks to the player's x position, stands there for a time, then keeps walking and
 * removes itself past the left edge. Child OnRoleCollider parts report arrow hits through a
 * callback registered in Awake. Each hit subtracts damage from checkdie, and head hits count
 * double. When checkdie reaches zero, Ondie scores once, drops the ax object with 2D physics and
 * destroys the enemy shortly after. Start launches the arrow held by ax's parent with this enemy's
 * RoleType.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Enmayrun : MonoBehaviour
{
    public Animator amin;
    public GameObject ax;


    /// <summary>
    /// Hit points. Example with the arrow value 50: four body hits or two head hits bring 200 to 0.
    /// </summary>
    public int checkdie = 200;
    public float speed;

    public RoleType RoleType;

    /// <summary>
    /// Player's x position sampled once in Start. The enemy does not track later player movement.
    /// </summary>
    private float taget;
    private float time;
    private bool waitAtPlayer = true;

    private bool isdie = false;

    private float force = 100;
    private float forcePosition = 1;

    public void Awake()
    {
        List<OnRoleCollider> list = GetComponentsInChildren<OnRoleCollider>().ToList();
        list.ForEach(m => m.InitData(RoleType, (arrowCtrl, roleCollider) =>
        {
            OnCollArrow(arrowCtrl, roleCollider);
        }));
    }
    private void OnCollArrow(ArrowCtrl arrowCtrl, OnRoleCollider roleCollider)
    {
        // Hits after death are ignored, so arrows stop sticking and score is not added twice.
        if (isdie == true) return;
        SoundManager.Instance.GetSoundHit();

        arrowCtrl.CompleteCollision(true);
        arrowCtrl.FollowTarget(roleCollider.transform);
        arrowCtrl.SetEffectState(true);
        Debug.Log(string.Format("Enemy Run Hit, RoleType:{0}\tBodyType:{1}\thitVal:{2}", arrowCtrl.RoleEnum, roleCollider.BodyType, arrowCtrl.HitVal));

        int tempHitVal = 0;
        switch (roleCollider.BodyType)
        {
            case BodyType.Hand:
                tempHitVal = arrowCtrl.HitVal;
                break;
            case BodyType.Foot:
                tempHitVal = arrowCtrl.HitVal;
                break;
            case BodyType.Head:
                tempHitVal = arrowCtrl.HitVal * 2;
                break;
            case BodyType.Body:
                tempHitVal = arrowCtrl.HitVal;
                break;
            default:
                // An unknown body part deals no damage, but the arrow has already been stuck to it
                // above.
                Debug.LogError("bodyType Fail");
                return;
        }

        checkdie -= tempHitVal;
        if (checkdie <= 0)
        {
            Ondie();
        }
    }
    public void Ondie()
    {
        // The isdie guard keeps UpdateScore and the scheduled destroy to a single run, while speed
        // is zeroed on every call.
        if (isdie == false)
        {
            isdie = true;
            Uimanager.instance.UpdateScore();
            if (!ax.GetComponent<Rigidbody2D>())
            {
                ax.AddComponent<Rigidbody2D>();
            }
            // Detaching ax keeps it separate from this enemy's transform so it falls on its own
            // under the Rigidbody2D.
            ax.transform.SetParent(null);
            // Invoke finds the method by name, so renaming OnDestroi requires changing this
            // string.
            Invoke("OnDestroi", 0.1f);            
        }
        speed = 0;
    }
    private void OnDestroi()
    {

        gameObject.AddComponent<Rigidbody>();
        Destroy(gameObject, 2);
    }

    private void Start()
    {
        taget = Controil.instance.transform.position.x;
        // The arrow controller lives on ax's parent, not on this enemy. Its parent must exist
        // before Start.
        ArrowCtrl arrowCtrl = ax.transform.parent.GetComponent<ArrowCtrl>();
        arrowCtrl.InitData(RoleType, 50);
        arrowCtrl.Shot(Vector2.zero);
    }

    private void Update()
    {
        // Once the enemy is within 0.1 of the stop point, it stands for 4 s. After that,
        // waitAtPlayer is false and it moves on until it passes x = -10.
        if (transform.position.x <= taget + 0.1f && waitAtPlayer)
        {
            time += Time.deltaTime;
            if (time >= 4)
            {
                waitAtPlayer = false;
            }
        }
        else
        {
            transform.Translate(speed * Time.deltaTime, 0, 0);
            if (transform.position.x < -10)
            {
                Destroy(gameObject);
            }
        }
    }
}
