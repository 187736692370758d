/*
 * Healing particle that plays the HP sound, spreads out randomly, and flies to the player's
 * position captured in Start. On arrival it shows its first child, removes its ParticleSystem,
 * adds 50 to the player's checkdie capped at 200, animates the UI slider and destroys itself 2 s
 * later.
 */
using UnityEngine;
using System.Collections;

public class PaticalHp : MonoBehaviour {

    int addHp = 50;
    public float speed;
    Vector2 taget;
    bool move;
	// Use this for initialization
	void Start () {
        SoundManager.Instance.HP.Play();
        taget = Controil.instance.gameObject.transform.position;
        StartCoroutine(Scatter());
        move = true;
	}
	
	// Update is called once per frame
	void Update () {

        if (move)
        {
            transform.position = Vector2.MoveTowards(transform.position, taget, speed * Time.deltaTime);
            // Exact equality works because MoveTowards returns the target exactly once it is
            // within one step.
            if (transform.position.y == taget.y)
            {
                if (transform.position.x == taget.x)
                {
                    Stop();
                }
            }
        }

	}
    void Stop()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        Destroy(GetComponent<ParticleSystem>());
        move = false;
        Controil.instance.checkdie += addHp;
        // Example: 180 + 50 = 230 is clamped to 200.
        if (Controil.instance.checkdie > 200)
        {
            Controil.instance.checkdie = 200;
        }
        Uimanager.instance.StartCoroutine(Uimanager.instance.ChangeValueSlide(addHp));
        Destroy(gameObject, 2);
    }
    IEnumerator Scatter()
    {
        float dx = Random.Range(-0.5f, 0.5f);
        float dy = Random.Range(-0.5f, 0.5f);
        // Up to 100 steps of a third of the random offset, at most one step per frame, ending
        // early once the particle has arrived.
        for (int i = 0; i < 100; i++)
        {
            yield return new WaitForSeconds(0.005f);
            transform.Translate(dx/3, dy/3, 0);
            if (!move)
            {
                break;
            }
        }
    }
}
