/*
 * Plays sound effects from pools of AudioSources. Awake sets the static Instance and fills each
 * list from the children of a named child, and each GetSound method plays the next source in its
 * list, wrapping back to the first. Rotating through sources lets a new sound start while the last
 * is still playing, since calling Play on one source restarts it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	private int getsound;

	private int getSoundHit;

	private int getSoundScore;

	private int getsoundwall;

	public AudioSource HP;

	public AudioSource killAll;

	public AudioSource newBest;

	private List<AudioSource> archyColisionWall = new List<AudioSource>();

	private List<AudioSource> hit = new List<AudioSource>();

	private List<AudioSource> listachy = new List<AudioSource>();

	private List<AudioSource> score = new List<AudioSource>();

	private void Awake()
	{
		Instance = this;
		GetSoundData("Archy", listachy);
		GetSoundData("wall", archyColisionWall);
		GetSoundData("hit", hit);
		GetSoundData("score", score);
	}

	private void GetSoundData(string name, List<AudioSource> sources)
	{
		foreach (Transform item in transform.Find(name))
		{
			sources.Add(item.GetComponent<AudioSource>());
		}
	}

	public void GetSoundArchiShoot()
	{
		listachy[getsound].Play();
		getsound++;
		// With three sources the order is 0, 1, 2, 0 and so on.
		if (getsound == listachy.Count)
		{
			getsound = 0;
		}
	}

	public void GetSoundWall()
	{
		archyColisionWall[getsoundwall].Play();
		getsoundwall++;
		if (getsoundwall == archyColisionWall.Count)
		{
			getsoundwall = 0;
		}
	}

	public void GetSoundHit()
	{
		hit[getSoundHit].Play();
		getSoundHit++;
		if (getSoundHit == hit.Count)
		{
			getSoundHit = 0;
		}
	}

	public void GetSoundScore()
	{
		score[getSoundScore].Play();
		getSoundScore++;
		if (getSoundScore == score.Count)
		{
			getSoundScore = 0;
		}
	}

	private void Start()
	{
	}
}
