/*
 * Resolves what a flying player arrow hits; this script sits on a child of the arrow object, which
 * carries Arrow and a Rigidbody2D. Every branch first requires Arrow.inshot to be true. The
 * branches cover enemy bodies, in-flight enemy projectiles named "CH", walls, runners tagged
 * "enamurun", and pickups tagged "hp" and "dieall". Enemy bodies take EnamyShoot damage, doubled
 * on "H"; runners take Enmayrun damage. Clearing inshot on impact stops a second hit from
 * counting, and DestroiArchy removes the whole arrow 3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchyCollision : MonoBehaviour {
    public bool dieAll;
    GameObject parent;
    Rigidbody2D rb;
    /// <summary>
    /// Damage per hit; an enemy head ("H") costs twice this, and a runner always takes exactly
    /// this.
    /// </summary>
    int hitVal = 50;

    // Use this for initialization
    void Start () {
		parent = transform.parent.gameObject;
	}

    private void OnTriggerEnter2D(Collider2D coll)
    {
        //neu la long thay bang arrow respone
        if (parent.gameObject.GetComponent<Arrow>()==null || parent.gameObject.GetComponent<Arrow>().inshot ==false)
        {
            return;
        }
        // The Rigidbody2D check is a second guard, since an impact destroys the arrow's body.
        if (coll.gameObject.CompareTag("enamybody") && parent.GetComponent<Rigidbody2D>())
        {
           
            if (!transform.parent.gameObject.GetComponent<Rigidbody2D>())
            {
                rb = transform.parent.gameObject.GetComponent<Rigidbody2D>();
            }
            //neu va cham co vt
            //vo hieu hoa vat ly trigun
            parent.GetComponent<Rigidbody2D>().gravityScale = 0;
            //gan tho the vao body va kho toa do
            parent.transform.SetParent(coll.transform);
            // The EnamyShoot health script is looked up on the root of the struck part's
            // hierarchy.
            EnamyShoot enemy = coll.transform.root.gameObject.GetComponent<EnamyShoot>();
            // An enemy that is already dead takes no damage; the arrow still lodges in the body.
            if (enemy && !enemy.isdie)
            {
                SoundManager.Instance.GetSoundHit();
                // A head ("H") hit costs double, 100; any other part 50.
                if (coll.gameObject.name == "H")
                {
                    enemy.checkdie-=hitVal*2;
                }
                else
                {
                    enemy.checkdie -= hitVal;
                }
                // A killing head shot also calls OndesTroid; a killing body shot calls only OnDie.
                // An enemy with 100 left dies from one "H" hit.
                if (coll.transform.root && enemy && enemy.checkdie <= 0)
                {
                    enemy.OnDie();
                    if (coll.gameObject.name == "H")
                    {
                        enemy.OndesTroid();
                    }
                }
            }
            parent.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
           Destroy(parent.GetComponent<Rigidbody2D>());
            GetComponent<BoxCollider2D>().enabled = false;
            parent.gameObject.GetComponent<Arrow>().inshot = false;
            // Deferred, so the lodged arrow stays visible on the body for 3 seconds.
            Invoke("DestroiArchy", 3);
        }
        //neu la dau
        if (coll.gameObject.name == "CH")
        {
            //neu la long thay bang arrow respone
            if (coll.transform.parent.gameObject.GetComponent<BallLauncher>().enabled == false || coll.transform.parent.gameObject.GetComponent<BallLauncher>().inshow==false)
            {
                return;
            }
            // The arrow is only stopped by an enemy projectile that is launched and in flight
            // (BallLauncher enabled and inshow set). Unlike the other branches, its Rigidbody2D is
            // kept and only its velocity is zeroed.
            parent.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<BoxCollider2D>().enabled = false;
            parent.gameObject.GetComponent<Arrow>().inshot = false;
            Invoke("DestroiArchy", 3);
        }
        //neu bang tuong
        if (coll.gameObject.CompareTag("tuong"))
        {
            SoundManager.Instance.GetSoundWall();
            parent.gameObject.GetComponent<Arrow>().inshot = false;
            // The body is touched only if it still exists, since every other impact branch
            // destroys it.
            if (parent.GetComponent<Rigidbody2D>())
            {
                parent.GetComponent<Rigidbody2D>().gravityScale = 0;
                parent.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                Destroy(parent.GetComponent<Rigidbody2D>());
            }
            Invoke("DestroiArchy", 3);
        }
        //neu bang enamy run
        if (coll.gameObject.CompareTag("enamurun"))
        {
            SoundManager.Instance.GetSoundHit();
            parent.gameObject.GetComponent<Arrow>().inshot = false;
            GetComponent<BoxCollider2D>().enabled = false;
            if (parent.GetComponent<Rigidbody2D>())
            {
                parent.GetComponent<Rigidbody2D>().gravityScale = 0;
                Destroy(parent.GetComponent<Rigidbody2D>());
                // Damage is applied only while the arrow still has its body. It is a flat 50 with
                // no head bonus, so 100 health takes two hits.
                coll.gameObject.transform.root.gameObject.GetComponent<Enmayrun>().checkdie -= hitVal;
                if (coll.gameObject.transform.root.gameObject.GetComponent<Enmayrun>().checkdie<= 0)
                {
                    coll.gameObject.transform.root.gameObject.GetComponent<Enmayrun>().Ondie();
                }
            }
            // The arrow root follows the runner, so DestroiArchy removes this child with it.
            parent.transform.SetParent(coll.transform);
            // Child 0 is switched on for runner hits, as on enemy projectile player hits.
            transform.GetChild(0).gameObject.SetActive(true);
            Invoke("DestroiArchy", 3);
        }
        //neu bang hp
        if (coll.gameObject.CompareTag("hp"))
        {
            // Pickups neither stop the arrow nor clear inshot, so it keeps flying and can still
            // hit something behind them.
            coll.gameObject.GetComponent<FlyflowSin>().OnEnablePaticcal();
        }
        //neu bang dieall
        if (coll.gameObject.CompareTag("dieall"))
        {
            coll.gameObject.GetComponent<FlyflowSin>().OnDestroyOb();
            // The coroutine is started on Manageritem, so destroying this arrow does not stop it.
            Manageritem.instance.StartCoroutine(Manageritem.instance.ItemArchy());
        }
    }

    void DestroiArchy()
    {
        // Destroying the arrow root also destroys this child script.
        Destroy(parent);
    }

    IEnumerator GetAchy(GameObject ob, Vector2 vt)
    {
        yield return new WaitForSeconds(0f);
        if (ob && ob.GetComponent<Rigidbody2D>())
        {
            ob.GetComponent<Rigidbody2D>().velocity = new Vector2(vt.x, vt.y*vt.y/3);
        }
        else
        {
            ob.AddComponent<Rigidbody2D>();
            ob.GetComponent<Rigidbody2D>().velocity = new Vector2(1,1);
            ob.GetComponent<Rigidbody2D>().gravityScale = 1;
            ob.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
