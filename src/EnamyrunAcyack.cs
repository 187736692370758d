/*
 * Damages the player on contact: a collision with a "playerbody"-tagged object takes hitVal (100)
 * from the root Controil's checkdie. Any such contact also calls Manageritem.CheckHp and spawns
 * instanceefct for one second.
 */
using UnityEngine;

public class EnamyrunAcyack : MonoBehaviour
{
	public GameObject instanceefct;

	private float force = 5000f;

	private float forcePosition = 1f;

	private int hitVal = 100;

	private void Start()
	{
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag != "playerbody")
		{
			return;
		}
		if (coll.transform.root.gameObject.GetComponent<Controil>())
		{
			coll.transform.root.gameObject.GetComponent<Controil>().checkdie -= hitVal;
			// At zero or below, ChangeValueSlide gets the new checkdie, so a negative value lowers
			// the slider by its size; the player then dies and the struck part gets a random push
			// of up to 5000 on each axis.
			if (coll.transform.root.gameObject.GetComponent<Controil>().checkdie <= 0)
			{
				Uimanager.instance.StartCoroutine(Uimanager.instance.ChangeValueSlide(Controil.instance.checkdie));
				coll.transform.root.gameObject.GetComponent<Controil>().OnDie();
				coll.gameObject.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(Random.Range(-force, force), Random.Range(-force, force)), new Vector2(Random.Range(-forcePosition, forcePosition), Random.Range(-forcePosition, forcePosition)));
			}
		}
		Manageritem.instance.CheckHp(transform.position);
		GameObject effect = Instantiate(instanceefct, transform.position, Quaternion.identity);
		Destroy(effect, 1f);
	}
}
