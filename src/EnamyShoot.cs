/*
 * Runs one enemy shooter. It readies an arrow from preab, swings parent toward an aim point taken
 * from BallLauncher, and fires; meanwhile, arrows that hit its body colliders lower checkdie.
 * Start waits for Uimanager.isPlay and then loops GetArchy, then EnbleShot 2 s later, then Shot 1
 * s after that, then GetArchy again; Update animates the draw while GetShot is set. When checkdie
 * reaches zero, OnDie scores once, gives the spawn point back to ManagerEnamy and lets the body
 * fall apart. OndesTroid then removes the parts in three timed stages and finally removes this
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EnamyShoot : MonoBehaviour
{
	public GameObject archy;

	private Vector2 backtaget;

	public GameObject cung;

	/// <summary>
	/// Current z rotation of parent in degrees, eased toward maxStrength by Update.
	/// </summary>
	public float currStrength;

	/// <summary>
	/// Counts OndesTroid calls; the work for stages 1, 2 and 3 each runs once, in that order.
	/// </summary>
	private int destroyStage;

	/// <summary>
	/// True for one second after EnbleShot; Update animates the draw only while it is set, and
	/// RandumPosition skips moving.
	/// </summary>
	public bool GetShot;

	public GameObject groud;

	public bool haveitem;

	private int index;

	public Transform instantiatePositon;

	public bool isdie;

	/// <summary>
	/// Holds the target z angle in degrees for parent, set in EnbleShot.
	/// </summary>
	public float maxStrength;

	public GameObject parent;

	private Vector3 positionlast;

	private Vector2 aimPoint;

	public GameObject preab;

	public float recoveryRate;

	public RoleType RoleType;

	private Vector3 rotaylast;

	public GameObject showarchy;

	private float speedmoveachy;

	public Transform tagetkeocung;

	/// <summary>
	/// Cleared by the first OnDie so score, item drop and spawn-point release happen a single time.
	/// </summary>
	private bool addScore = true;

	public List<GameObject> AllBody = new List<GameObject>();

	public int checkdie = 100;

	/// <summary>
	/// Bound for the random pushes given to cung and archy on death; forcePosition bounds the
	/// offset of the point pushed.
	/// </summary>
	private float force = 50f;

	private float forcePosition = 1f;

	public List<GameObject> hpEffct = new List<GameObject>();

	public List<GameObject> listachy = new List<GameObject>();

	public void Awake()
	{
        // Every body-part collider reports arrow hits back to OnCollArrow, tagged with this
        // enemy's RoleType.
        List<OnRoleCollider> list = GetComponentsInChildren<OnRoleCollider>().ToList();
        list.ForEach(m => m.InitData(RoleType, OnCollArrow));
	}

	private void OnCollArrow(ArrowCtrl arrowCtrl, OnRoleCollider roleCollider)
	{
		// Dead enemies ignore further arrows, so they take no damage and do not hold the arrow.
		if (isdie) return;
		SoundManager.Instance.GetSoundHit();
		arrowCtrl.CompleteCollision(true);
		arrowCtrl.FollowTarget(roleCollider.transform);
		arrowCtrl.SetEffectState(true);
		Debug.Log(string.Format("Enemy Normal Hit, RoleType:{0}\tBodyType:{1}\thitVal:{2}", arrowCtrl.RoleEnum, roleCollider.BodyType, arrowCtrl.HitVal));
		// Head hits count double: with HitVal 30, body hits take checkdie 100 → 70 → 40 → 10 →
		// -20, while head hits take 100 → 40 → -20.
		int val = 0;
		switch (roleCollider.BodyType)
		{
		case BodyType.Hand:
		case BodyType.Foot:
		case BodyType.Body:
			val = arrowCtrl.HitVal;
			break;
		case BodyType.Head:
			val = arrowCtrl.HitVal * 2;
			break;
		default:
			Debug.LogError("bodyType Fail");
			return;
		}
		checkdie -= val;
		if (checkdie <= 0)
		{
			OnDie();
			// Head or body kills start the dismantle sequence at once; its first stage cancels the
			// delayed start OnDie schedules, so the later stages keep their spacing.
			if (roleCollider.BodyType == BodyType.Head || roleCollider.BodyType == BodyType.Body)
			{
				OndesTroid();
			}
		}
	}

	private void Start()
	{
		positionlast = archy.transform.localPosition;
		rotaylast = archy.transform.localEulerAngles;
		// Range(0, 6) on ints returns 0 to 5, so about one enemy in six carries an item and runs
		// its Animator.
		if (UnityEngine.Random.Range(0, 6) == 1)
		{
			haveitem = true;
			this.GetComponent<Animator>().enabled = true;
		}
		else
		{
			haveitem = false;
			this.GetComponent<Animator>().enabled = false;
		}
		StartCoroutine(WaitForPlay());
	}

	private IEnumerator WaitForPlay()
	{
		// Polls every 3 s until play starts; only then does the shoot loop begin.
		while (true)
		{
			if (Uimanager.instance.isPlay)
			{
				break;
			}
			yield return new WaitForSeconds(3f);
		}
		Invoke("GetArchy", 0f);
	}

	private void ShowArchy()
	{
		showarchy.GetComponent<Canhcung>().enabled = true;
	}

	public void OnDie()
	{
		if (!addScore)
		{
			return;
		}
		if (haveitem)
		{
			Manageritem.instance.ShowItemKillAll(transform.position);
			GetComponent<EnamyShoot>().haveitem = false;
			GetComponent<Animator>().enabled = false;
			transform.Find("Canvas").gameObject.SetActive(false);
		}
		addScore = false;
		Uimanager.instance.UpdateScore();
		// Enables the joints, makes the rigidbodies dynamic and reparents the parts to this
		// transform so they fall under physics.
		for (int i = 0; i < AllBody.Count; i++)
		{
			if (AllBody[i])
			{
				if (AllBody[i].GetComponent<HingeJoint2D>())
				{
					AllBody[i].GetComponent<HingeJoint2D>().enabled = true;
				}
				if (AllBody[i].GetComponent<Rigidbody2D>())
				{
					AllBody[i].GetComponent<Rigidbody2D>().isKinematic = false;
				}
				AllBody[i].transform.SetParent(transform);
			}
		}
		if (archy)
		{
			archy.transform.SetParent(null);
		}
		if (cung)
		{
			cung.AddComponent<Rigidbody2D>();
			cung.GetComponent<EdgeCollider2D>().enabled = true;
			// Upward push: y from 10 to 50 and x from -50 to 50, applied up to one unit off centre
			// on each axis.
			cung.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(UnityEngine.Random.Range(-force, force), UnityEngine.Random.Range(10f, force)), new Vector2(UnityEngine.Random.Range(-forcePosition, forcePosition), UnityEngine.Random.Range(-forcePosition, forcePosition)));
		}
		if (archy)
		{
			if (!archy.GetComponent<Rigidbody2D>())
			{
				archy.AddComponent<Rigidbody2D>();
			}
			if (!archy.GetComponent<BallLauncher>())
			{
				archy.AddComponent<BallLauncher>();
			}
			// Disabling the launcher stops it steering; gravityScale 1 undoes the zero gravity set
			// in GetArchy so the arrow drops.
			archy.GetComponent<BallLauncher>().enabled = false;
			archy.GetComponent<Rigidbody2D>().gravityScale = 1f;
			archy.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(UnityEngine.Random.Range(-force, force), UnityEngine.Random.Range(-force, force)), new Vector2(UnityEngine.Random.Range(-forcePosition, forcePosition), UnityEngine.Random.Range(-forcePosition, forcePosition)));
		}
		isdie = true;
		// Fallback start for the dismantle after 3.2 s; the spawn point goes back on
		// ManagerEnamy's free list so a new enemy can use it.
		Invoke("OndesTroid", 3.2f);
		ManagerEnamy.instance.tranformEnamy.Add(instantiatePositon);
		ManagerEnamy.instance.enamyOnSceen.Remove(gameObject);
		Invoke("DesTroiGroud", 1f);
	}

	public void OndesTroid()
	{
		// Each call advances one stage; stage 1 schedules stage 2 after 4 s, which schedules stage
		// 3 after 5 s.
		destroyStage++;
		if (destroyStage == 1)
		{
			for (int i = 0; i < AllBody.Count; i++)
			{
				if (AllBody[i].GetComponent<HingeJoint2D>())
				{
					AllBody[i].GetComponent<HingeJoint2D>().enabled = false;
				}
			}
			AllBody.Add(cung);
			if (archy)
			{
				AllBody.Add(archy);
				archy.transform.SetParent(null);
			}
			// Cancelling drops the pending 3.2 s call from OnDie, so stage 2 is not reached early.
			CancelInvoke("OndesTroid");
			Invoke("OndesTroid", 4f);
		}
		if (destroyStage == 2)
		{
			for (int k = 0; k < AllBody.Count; k++)
			{
				if (AllBody[k] && AllBody[k].GetComponent<Collider2D>())
				{
					// Staggered 0–1 s starts keep the parts from vanishing together; only parts
					// with a Collider2D are removed here.
					StartCoroutine(DelayDestroy(AllBody[k], UnityEngine.Random.Range(0f, 1f)));
				}
			}
			Invoke("OndesTroid", 5f);
		}
		if (destroyStage == 3)
		{
			Destroy(gameObject, UnityEngine.Random.Range(0f, 1f));
		}
	}

	private void DesTroiGroud()
	{
		// Gives groud physics and tilts it by -10 to 9 degrees (the int Range excludes the max)
		// one second after death.
		groud.AddComponent<Rigidbody2D>();
		groud.transform.Rotate(0f, 0f, UnityEngine.Random.Range(-10, 10));
	}

	private IEnumerator DelayDestroy(GameObject part, float time)
	{
		yield return new WaitForSeconds(time);
		// As a trigger the part stops colliding and can fall through; it is destroyed a second
		// later.
		part.GetComponent<Collider2D>().isTrigger = true;
		yield return new WaitForSeconds(1f);
		Destroy(part);
	}

	private void RandumPosition()
	{
		if (!GetShot)
		{
			// x is a whole number from 6 to 15 because of the int Range, y is from 2.5 to 7, and z
			// is kept.
			transform.position = new Vector3(UnityEngine.Random.Range(6, 16), UnityEngine.Random.Range(2.5f, 7f), transform.position.z);
		}
	}

	private void GetArchy()
	{
		// No new arrow after death, which ends the shoot loop.
		if (isdie)
		{
			return;
		}
		GameObject arrow = Instantiate(preab);
		// Zero gravity and zero velocity hold the arrow in place until Shot.
		arrow.GetComponent<Rigidbody2D>().gravityScale = 0f;
		arrow.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		arrow.transform.SetParent(parent.transform);
		arrow.transform.localPosition = positionlast;
		arrow.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
		arrow.GetComponent<BallLauncher>().enabled = false;
		arrow.GetComponent<BallLauncher>().inshow = false;
		ArrowCtrl arrowCtrl = arrow.GetComponent<ArrowCtrl>();
		// If the prefab lacks ArrowCtrl, nothing is scheduled and the loop stops.
		if (arrowCtrl != null)
		{
			arrowCtrl.InitData(RoleType, 50);
			arrow.SetActive(true);
			archy = arrow;
			Invoke("EnbleShot", 2f);
		}
	}

	private void EnbleShot()
	{
		// Stops the loop once this enemy or Controil.instance has died.
		if (!isdie && !Controil.instance.isdie)
		{
			GetShot = true;
			StartCoroutine(Delay());
			archy.SetActive(true);
			archy.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
			archy.GetComponent<BallLauncher>().enabled = true;
			archy.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			aimPoint = archy.GetComponent<BallLauncher>().GetPosition();
			// Example: an aim point up-left at 45° gives an angle of 135 with a positive sign, so
			// the target is -45; a point straight left gives 0.
			maxStrength = AngleBetweenVector2(parent.transform.position, aimPoint) - 180f;
			speedmoveachy = archy.GetComponent<BallLauncher>().GetData();
			// Shot fires as the 1 s Delay clears GetShot, after the draw animation.
			Invoke("Shot", 1f);
		}
	}

	private void Shot()
	{
		if (!isdie)
		{
			SoundManager.Instance.GetSoundArchiShoot();
			BallLauncher launcher = archy.GetComponent<BallLauncher>();
			// Resets tagetkeocung, which Update moved during the draw.
			tagetkeocung.transform.localPosition = new Vector3(0.235f, 0.026f, 0f);
			ArrowCtrl arrowCtrl = archy.GetComponent<ArrowCtrl>();
			if (arrowCtrl != null)
			{
				arrowCtrl.Shot(launcher.GetTargetVec());
				// Readies the next arrow, restarting the cycle.
				Invoke("GetArchy", 0f);
			}
		}
	}

	private IEnumerator Delay()
	{
		yield return new WaitForSeconds(1f);
		GetShot = false;
	}

	private void Update()
	{
		if (GetShot)
		{
			// Turns at recoveryRate degrees per second without passing maxStrength.
			currStrength = Mathf.MoveTowards(currStrength, maxStrength, recoveryRate * Time.deltaTime);
			parent.transform.localEulerAngles = new Vector3(0f, 0f, currStrength);
			// Both move speedmoveachy/50 units per second in local space, tagetkeocung along x and
			// archy along -z.
			tagetkeocung.transform.Translate(speedmoveachy / 50f * Time.deltaTime, 0f, 0f);
			if (archy)
			{
				archy.transform.Translate(0f, 0f, -speedmoveachy / 50f * Time.deltaTime);
			}
		}
	}

	private float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
	{
		Vector2 from = vec2 - vec1;
		// Vector2.Angle gives 0–180; negating it when vec2 is below vec1 gives a signed angle, for
		// example -90 for a point straight below.
		float sign = (vec2.y < vec1.y) ? -1 : 1;
		return Vector2.Angle(Vector2.right, from) * sign;
	}
}
