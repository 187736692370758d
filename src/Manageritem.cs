/*
 * Singleton that runs gameplay props and a pool of bow objects. Awake registers OnCollArrow on the
 * HP prop. Start builds a pool of 10 inactive bows after one second, and GetAchy hands them out in
 * rotation. CheckHp starts a loop once the player is damaged but alive, and that loop re-shows the
 * HP prop every 10 s during play. ShowItemKillAll clones the kill-all prop at a point. Hitting an
 * ArrowRain prop launches ItemArchy, a timed volley of player arrows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manageritem : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, not Awake, so other scripts' Awake methods cannot rely on it yet.
    /// </summary>
    public static Manageritem instance;

    public GameObject Hp;
    public GameObject killall;

    public Transform p1;
    public Transform p2;
    public GameObject archy;
    private int index = 0;

    public GameObject achybow;
    public List<GameObject> archylist=new List<GameObject>();

    private bool IsFirstAddHP = true;
    public void Awake()
    {
        var tempHpProp = Hp.GetComponent<OnPropCollider>();
        if (tempHpProp == null)
        {
            Debug.LogError("Fail Prop Init!");
            return;
        }
        tempHpProp.InitData(OnCollArrow);

    }
	void Start () {
        instance = GetComponent<Manageritem>();
        index = 0;
        // For the first second the pool is empty, and GetAchy must not be called before MakeArchy
        // has run.
        Invoke("MakeArchy", 1);
	}
    /// <summary>
    /// Hide magic prop
    /// </summary>
    public void HideAllProp()
    {
        Hp.SetActive(false);
        killall.SetActive(false);
    }
    void MakeArchy()
    {
        // Appends to the public list, so any entries already assigned in the inspector stay in the
        // pool and are also deactivated.
        for (int i = 0; i < 10; i++)
        {
            archylist.Add(Instantiate(achybow));
        }
        
        for (int i = 0; i < archylist.Count;i++ )
        {
            
            archylist[i].SetActive(false);
        }

    }
    /// <summary>
    /// Round-robin handout. With 10 entries, the 10th call returns index 9 and resets index to 0,
    /// so the 11th call reuses the first object even if it is still active.
    /// </summary>
    public GameObject GetAchy()
    {
        GameObject arrow = archylist[index];
        arrow.SetActive(true);
        index++;
        if(index==archylist.Count)
        {
            index = 0;
        }
        return arrow;
    }
	// Update is called once per frame
	void Update () {
	
	}
    public void CheckHp(Vector2 p)
    {
        // Only the first qualifying call starts the refill loop. Later calls do nothing.
        if(IsFirstAddHP == false)
        {
            return;
        }

        // The 0-200 range matches full health as clamped in PaticalHp, so the loop starts after
        // the first damage that does not kill.
        if (Controil.instance.checkdie<200 && Controil.instance.checkdie>0)
        {
            IsFirstAddHP = false;
            StartCoroutine(RefreshTimeAddHp());
        }
    }
    IEnumerator RefreshTimeAddHp()
    {
        // Never exits. While not playing it only waits, and it stops only when this object's
        // coroutines stop.
        while (true)
        {
            if (Uimanager.instance.isPlay)
            {
                Hp.SetActive(true);

                // Resets the prop to its recorded spawn point each time it reappears.
                Hp.GetComponent<FlyflowSin>().OnEnableHp();
            }
           
            yield return new WaitForSeconds(10);
        }
        
    }

    public void ShowItemKillAll(Vector2 pos)
    {
        var tempGo = GameObject.Instantiate<GameObject>(killall , pos , Quaternion.identity);
        tempGo.SetActive(true);
        var tempProp = tempGo.GetComponent<OnPropCollider>();
        if (tempProp == null)
        {
            Debug.LogError("Fail Prop Init!");
            return;
        }
        // Each clone registers its own callback, because the template's registration is not
        // copied.
        tempProp.InitData(OnCollArrow);
    }

    private void OnCollArrow(ArrowCtrl arrowCtrl, OnPropCollider onPropCollider)
    {
        switch (onPropCollider.BodyType)
        {
            case PropType.HP:
                onPropCollider.gameObject.GetComponent<FlyflowSin>().OnEnablePaticcal();
                break;
            case PropType.ArrowRain:
                onPropCollider.gameObject.GetComponent<FlyflowSin>().OnDestroyOb();

                // Started on the singleton so the arrow rain keeps running after the prop object
                // is destroyed.
                instance.StartCoroutine(instance.ItemArchy());
                onPropCollider.CompleteUse(true, 10f);
                break;
            default:
                Debug.LogError("Infi Prop Fail!");
                return;
        }
    }

    public IEnumerator ItemArchy()
    {
        // Timeline: a 0.7 s pause, then 4 volleys 0.5 s apart, each of 10 arrows spaced 0.01 s.
        yield return new WaitForSeconds(0.7f);
        for (int j = 0; j < 4; j++)
        {
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < 10; i++)
            {

                GameObject ar=Instantiate(archy);
                // i % 3 == 0 already covers i == 0, so the sound plays at i = 0, 3, 6 and 9, four
                // times per volley.
                if (i==0 || i%3==0)
                {
                    SoundManager.Instance.GetSoundArchiShoot();
                }
                yield return new WaitForSeconds(0.01f);
                // Spawns across the x span from p1 to p2, at up to 10 units above p2.
                ar.transform.position = new Vector2(Random.Range(p1.position.x, p2.position.x ), Random.Range(p2.position.y,p2.position.y+10 ));
                ArrowCtrl arrowCtrl = ar.GetComponent<ArrowCtrl>();
                arrowCtrl.InitData(RoleType.Play, 50);
                arrowCtrl.Shot(new Vector2(4, -7));
                ar.SetActive(true);
            }
            

            
        }
        
    }
}
