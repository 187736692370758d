/*
 * Spawns enemies at free spawn points, which are the children of this transform. MakeEnamy
 * reschedules itself and picks a random free point, removing it from tranformEnamy until
 * EnamyShoot.OnDie adds it back. Every tenth spawn also adds an enamyMove runner, and enamyOnSceen
 * tracks live enemies to limit spawning.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerEnamy : MonoBehaviour
{
	public static ManagerEnamy instance;

	private int spawnCount;

	public GameObject enamy;

	public GameObject enamyMove;

	public Transform enamyMovePosition;

	public List<GameObject> enamyOnSceen = new List<GameObject>();

	public int enamySceen = 4;

	public float timeDelay = 2f;

	public List<Transform> tranformEnamy = new List<Transform>();

	private void Start()
	{
		instance = this;
		GetSpawnPoints();
		Invoke("MakeEnamy", 3f);
	}

	private void GetSpawnPoints()
	{
		foreach (Transform item in transform)
		{
			tranformEnamy.Add(item);
		}
	}

	private void MakeEnamy()
	{
		// The gap shrinks with score: with the default 2, score 10 gives 2 - 0.5 = 1.5 s, and from
		// score 20 on it stays at 1 s.
		float delay = timeDelay - Uimanager.score / 20f;
		if (delay < 1f)
		{
			delay = 1f;
		}
		// The <= test lets one more than enamySceen exist: with 4 on screen, a fifth is still
		// spawned.
		if (enamyOnSceen.Count <= enamySceen && Uimanager.instance.isPlay)
		{
			int index;
			// Redraws until the picked point is not a destroyed transform.
			for (index = Random.RandomRange(0, tranformEnamy.Count); tranformEnamy[index] == null; index = Random.RandomRange(0, tranformEnamy.Count))
			{
			}
			GameObject enemy = Instantiate(enamy, tranformEnamy[index].position, Quaternion.identity);
			enemy.GetComponent<EnamyShoot>().instantiatePositon = tranformEnamy[index];
			tranformEnamy.Remove(tranformEnamy[index]);
			enamyOnSceen.Add(enemy);
			spawnCount++;
			if (spawnCount % 10 == 0)
			{
				GameObject runner = Instantiate(enamyMove, enamyMovePosition.position, Quaternion.identity);
				runner.transform.eulerAngles = new Vector3(0f, -20f, 0f);
			}
		}
		Invoke("MakeEnamy", delay);
	}

	public void OnRePlay()
	{
		tranformEnamy.Clear();
		enamyOnSceen.Clear();
		spawnCount = 0;
		GetSpawnPoints();
	}
}
