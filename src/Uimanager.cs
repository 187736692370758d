/*
 * Holds game state and UI: isPlay gates enemy spawning and shooting, the static score counts
 * kills, and the lose screen saves the best score to PlayerPrefs. OnPlay leads to GetPlay, which
 * shows a one-time tutorial with time frozen. A loss runs OnLost, ActionOnLost, then OnLosts;
 * Replay rebuilds the player, clears tagged objects, resets ManagerEnamy and restores play a
 * second later. Sound on or off is saved in PlayerPrefs and applied through the camera's
 * AudioListener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Uimanager : MonoBehaviour
{
	public static Uimanager instance;

	/// <summary>
	/// Static so ManagerEnamy reads it directly; Start and Replay reset it to 0.
	/// </summary>
	public static int score;

	public GameObject btnPlay;

	private int checkADS;

	public int delay = 2;

	public int delayScore = 10;

	public Image imgSlider;

	public bool isPlay;

	public GameObject makeplayer;

	public GameObject PaneLost;

	public Transform positionplayer;

	private float scaleStep = 0.1f;

	public GameObject setSound;

	public Slider sliderHp;

	public Text txtDelayScore;

	public Text txtMaxScore;

	public Text txtScore;

	private void Awake()
	{
		instance = this;
		// Defaults are written only when a key is missing, so saved choices survive restarts.
		if (!PlayerPrefs.HasKey("scoreMax"))
		{
			PlayerPrefs.SetInt("scoreMax", 0);
		}
		if (!PlayerPrefs.HasKey("Sound"))
		{
			PlayerPrefs.SetInt("Sound", 1);
		}
		if (!PlayerPrefs.HasKey("Howplay"))
		{
			PlayerPrefs.SetInt("Howplay", 0);
		}
		PlayerPrefs.Save();
		// Counts cells of a 5×5 grid with row > 2 or column < 3: rows 0–2 give 3 each and rows 3–4
		// give 5 each, so 19 is logged.
		int count = 0;
		int rows = 5;
		int columns = 5;
		int row = 0;
		while (row < rows)
		{
			for (int i = 0; i < columns; i++)
			{
				if (row > 2 || i < 3)
				{
					count++;
				}
			}
			row++;
		}
		Debug.Log("cccc " + count);
		Debug.Log("ctt " + 247);
	}

	private void Start()
	{
		GameAdsManager.GameStart();
		score = 0;
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			// Child 0 of setSound shows the on state and child 1 the off state.
			setSound.transform.GetChild(0).gameObject.SetActive(true);
			setSound.transform.GetChild(1).gameObject.SetActive(false);
			Camera.main.gameObject.GetComponent<AudioListener>().enabled = true;
		}
		else
		{
			setSound.transform.GetChild(0).gameObject.SetActive(false);
			setSound.transform.GetChild(1).gameObject.SetActive(true);
			Camera.main.gameObject.GetComponent<AudioListener>().enabled = false;
		}
	}

	public void SetSound()
	{
		// Flips the saved flag, then applies it the same way Start does.
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			PlayerPrefs.SetInt("Sound", 0);
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 1);
		}
		PlayerPrefs.Save();
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			setSound.transform.GetChild(0).gameObject.SetActive(true);
			setSound.transform.GetChild(1).gameObject.SetActive(false);
			Camera.main.gameObject.GetComponent<AudioListener>().enabled = true;
		}
		else
		{
			setSound.transform.GetChild(0).gameObject.SetActive(false);
			setSound.transform.GetChild(1).gameObject.SetActive(true);
			Camera.main.gameObject.GetComponent<AudioListener>().enabled = false;
		}
	}

	public IEnumerator ChangeValueSlide(int value)
	{
		Debug.Log("Changed To:" + value);
		int i;
		// Steps one unit per wait, so -100 lowers the slider by 100; each wait lasts at least a
		// frame, so large changes take longer than 0.005 s per step. A value of zero takes the
		// green branch.
		if (value < 0)
		{
			i = 0;
			while (i < Mathf.Abs(value))
			{
				yield return new WaitForSeconds(0.005f);
				sliderHp.value--;
				i++;
			}
			imgSlider.color = Color.red;
		}
		else
		{
			i = 0;
			while (i < Mathf.Abs(value))
			{
				yield return new WaitForSeconds(0.005f);
				sliderHp.value++;
				i++;
			}
			imgSlider.color = Color.green;
		}
	}

	public void OnPlay()
	{
		GameAdsManager.LoadGame();
		Invoke("GetPlay", 0.3f);
	}

	public void OpPlayOnHowPlay()
	{
		GetComponent<Animator>().SetBool("hpl", false);
		Time.timeScale = 1f;
	}

	private void GetPlay()
	{
		isPlay = true;
		// Only the first play shows the tutorial; timeScale 0 freezes the game until
		// OpPlayOnHowPlay sets it back to 1.
		if (PlayerPrefs.GetInt("Howplay") == 0)
		{
			GetComponent<Animator>().SetBool("hpl", true);
			Time.timeScale = 0f;
			PlayerPrefs.SetInt("Howplay", 1);
			PlayerPrefs.Save();
		}
	}

	public void UpdateScore()
	{
		score++;
		txtScore.text = score.ToString();
		// Pops the first hidden child of txtScore; if every child is already showing, none is
		// popped.
		foreach (Transform item in txtScore.transform)
		{
			if (!item.gameObject.activeInHierarchy)
			{
				StartCoroutine(DelayScaleScore(item.gameObject));
				break;
			}
		}
	}

	private IEnumerator DelayScaleScore(GameObject ob)
	{
		ob.SetActive(true);
		int i = 0;
		// Seven steps of +0.1 and then seven of -0.1 peak at 1.7 scale; the scale is then set to
		// exactly 1 so float drift does not build up.
		while (i < 14)
		{
			yield return new WaitForSeconds(0.002f);
			if (i < 7)
			{
				txtScore.transform.localScale += new Vector3(scaleStep, scaleStep, scaleStep);
			}
			else
			{
				txtScore.transform.localScale += new Vector3(-scaleStep, -scaleStep, -scaleStep);
			}
			i++;
		}
		txtScore.transform.localScale = new Vector3(1f, 1f, 1f);
		yield return new WaitForSeconds(1f);
		ob.SetActive(false);
	}

	public void OnLost()
	{
		// Clearing isPlay stops ManagerEnamy from spawning while the lose panel is pending.
		isPlay = false;
		Manageritem.instance.HideAllProp();
		txtScore.gameObject.SetActive(false);
		Invoke("ActionOnLost", 2f);
	}

	private void ActionOnLost()
	{
		PaneLost.SetActive(true);
		StartCoroutine(OnLosts());
	}

	public void Replay()
	{
		txtScore.gameObject.SetActive(true);
		Debug.Log("AdmodADS.instance.Hidebaner();");
		PaneLost.SetActive(false);
		StartCoroutine(DelayOnRePlay());
		score = 0;
		txtScore.text = score.ToString();
		// Raises the HP slider by 200 steps as the new round starts.
		StartCoroutine(ChangeValueSlide(200));
		GetComponent<Animator>().SetBool("newBest", false);
		btnPlay.SetActive(false);
	}

	private IEnumerator DelayOnRePlay()
	{
		if (Controil.instance)
		{
			Vector3 position = Controil.instance.gameObject.transform.position;
			Destroy(Controil.instance.gameObject);
			// A fresh player from makeplayer replaces the old one at the same position.
			Instantiate(makeplayer, position, Quaternion.identity);
		}
		List<GameObject> deleteall = new List<GameObject>();
		deleteall.AddRange(GameObject.FindGameObjectsWithTag("destroid"));
		for (int j = 0; j < deleteall.Count; j++)
		{
			Destroy(deleteall[j]);
		}
		// Spawn lists are rebuilt after the tagged objects are queued for destruction, and isPlay
		// returns one second later.
		ManagerEnamy.instance.OnRePlay();
		if (Controil.instance)
		{
			Controil.instance.OnRePlay();
		}
		yield return new WaitForSeconds(1f);
		isPlay = true;
	}

	private IEnumerator OnLosts()
	{
		txtDelayScore.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		bool newBest = false;
		txtMaxScore.text = PlayerPrefs.GetInt("scoreMax") + " Best";
		// newBest is decided against the stored best before the count-up starts.
		if (score > PlayerPrefs.GetInt("scoreMax"))
		{
			newBest = true;
		}
		if (score < 15)
		{
			int count = 0;
			for (int i = 0; i < score; i++)
			{
				yield return new WaitForSeconds(0.1f);
				count++;
				txtDelayScore.text = count + " kill";
				SoundManager.Instance.GetSoundScore();
			}
		}
		else
		{
			// From 15 kills up, it runs 15 ticks of score/15: score 37 counts 2, 4 … 30, and then
			// the final line shows 37.
			int step = score / 15;
			int count = 0;
			for (int i = 0; i < 15; i++)
			{
				yield return new WaitForSeconds(0.1f);
				count += step;
				txtDelayScore.text = count + " kill";
				SoundManager.Instance.GetSoundScore();
			}
		}
		txtDelayScore.text = score + " kill";
		txtDelayScore.gameObject.transform.GetChild(0).gameObject.SetActive(false);
		Debug.Log(newBest);
		if (newBest)
		{
			PlayerPrefs.SetInt("scoreMax", score);
			PlayerPrefs.Save();
			SoundManager.Instance.newBest.Play();
			GetComponent<Animator>().SetBool("newBest", true);
			txtMaxScore.text = PlayerPrefs.GetInt("scoreMax") + " New Best";
		}
		btnPlay.SetActive(true);
	}
}
