/*
 * Resolves where an enemy's launched projectile lands; this script sits on a child of the
 * projectile, which carries the BallLauncher and Rigidbody2D. While BallLauncher is still enabled,
 * a trigger with a "playerbody" part pins the projectile to that part, subtracts health from the
 * player's Controil, animates the UI slider through Uimanager, and kills the player at zero.
 * Objects named "muiten" and walls tagged "tuong" only stop it. Disabling BallLauncher on impact
 * is what keeps one projectile from scoring twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcheyControillEnamy : MonoBehaviour {
	GameObject parent;
    Rigidbody2D rb;
    /// <summary>
    /// Damage for a body hit; a "Head" hit costs twice this, 100.
    /// </summary>
    int hitVal = 50;

    // Use this for initialization
    void Start () {
		// Cached here, so the script must be a child, and Start has to run before the first
		// trigger.
		parent = transform.parent.gameObject;
	}

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // BallLauncher is switched off in every impact branch below, so any later trigger returns
        // here and the projectile never deals damage twice.
        if (parent.gameObject.GetComponent<BallLauncher>().enabled == false)
        {
            return;
        }
        //neu va cham luoi ten
        if (coll.gameObject.CompareTag("playerbody") && parent.GetComponent<Rigidbody2D>())
        {
            SoundManager.Instance.GetSoundHit();
            if (!transform.parent.gameObject.GetComponent<Rigidbody2D>())
            {
                rb = transform.parent.gameObject.GetComponent<Rigidbody2D>();
            }
            //neu va cham co vt
            //vo hieu hoa vat ly trigun
            parent.gameObject.GetComponent<BallLauncher>().enabled = false;
            parent.GetComponent<Rigidbody2D>().gravityScale = 0;
            // Child 0 is switched on only for player hits.
            transform.GetChild(0).gameObject.SetActive(true);
            //gan tho the vao body va kho toa do
            parent.transform.SetParent(coll.transform);
            // Controil is taken from the root of the hit part's hierarchy, so body parts must stay
            // under the player root until OnDie detaches them.
            Controil player = coll.transform.root.gameObject.GetComponent<Controil>();
            if (player)
            {
                if (coll.gameObject.name == "Head")
                {
                    if (player)
                    {
                        player.checkdie -= hitVal * 2;
                        Uimanager.instance.StartCoroutine(Uimanager.instance.ChangeValueSlide(-hitVal * 2));
                    }
                }
                else
                {
                    player.checkdie -= hitVal;
                    Uimanager.instance.StartCoroutine(Uimanager.instance.ChangeValueSlide(-hitVal ));
                }

                // With checkdie at 200, four body hits or two head hits reach zero.
                if (coll.transform.root.gameObject.GetComponent<Controil>().checkdie <= 0)
                {
                    player.OnDie();
                    // The projectile's velocity is read before it is zeroed and its Rigidbody2D
                    // destroyed below, so the struck part inherits the projectile's motion.
                    StartCoroutine(GetAchy(coll.gameObject, parent.GetComponent<Rigidbody2D>().velocity));

                }
            }
            parent.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Destroy(parent.GetComponent<Rigidbody2D>());
            GetComponent<BoxCollider2D>().enabled = false;
            // The projectile is deactivated 5 seconds after a player or wall hit.
            Invoke("DesTroid", 5);
            // Runs for every player hit, lethal or not, with the impact point.
            Manageritem.instance.CheckHp(transform.position);
        }
        //neu va cham vao vat the so cung
        if (coll.gameObject.name == "muiten")
        {
            parent.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<BoxCollider2D>().enabled = false;
            parent.gameObject.GetComponent<BallLauncher>().enabled = false;
        }
        //nuu cham vao tuong
        if (coll.gameObject.CompareTag("tuong"))
        {
            SoundManager.Instance.GetSoundWall();
            parent.gameObject.GetComponent<BallLauncher>().enabled = false;
            Invoke("DesTroid", 5);
            parent.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Destroy(parent.GetComponent<Rigidbody2D>());
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    IEnumerator GetAchy(GameObject ob, Vector2 vt)
    {
        yield return new WaitForSeconds(0f);
        if (ob.GetComponent<Rigidbody2D>())
        {
            // The vertical speed is squared and divided by 3, so it always points up: vt (4, -6)
            // gives (4, 12).
            ob.GetComponent<Rigidbody2D>().velocity = new Vector2(vt.x, vt.y * vt.y / 3);
        }
        else
        {
            // A part without a Rigidbody2D gets one, pushed at (1, 1) under gravity, and its
            // BoxCollider2D is switched off, so the part must have a BoxCollider2D.
            ob.AddComponent<Rigidbody2D>();
            ob.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 1);
            ob.GetComponent<Rigidbody2D>().gravityScale = 1;
            ob.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
    void DesTroid()
    {
        // Acts on this child, not on the parent: a Rigidbody2D is added to it if it has none
        // before it is deactivated.
        if (!GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        gameObject.SetActive(false);
    }
}
