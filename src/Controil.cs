/*
 * Runs the player archer, both aiming with the mouse and taking damage. Awake hands each
 * OnRoleCollider child the OnCollArrow callback, which scales an ArrowCtrl's damage by body part,
 * updates health and the UI, and on death calls OnDie to turn the body into a loose ragdoll. In
 * Update, a press records a start point, dragging left of it sets drawAmount (capped at 1) and
 * turns the bow, and release fires with speed drawAmount × maxSpeed. A new arrow is loaded
 * GetNewArrchyTime later. m_IsBusy blocks new presses from a shot until that reload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Controil : MonoBehaviour
{
    enum Styletouch
    {
        down,
        up,
        isnull
    }

    public static Controil instance;

    /// <summary>
    /// With HitVal 50, 200 health lasts four body hits or two head hits.
    /// </summary>
    public int checkdie = 200;
    public bool isdie;
    public Transform taget;
    public Transform tagetPosition;
    public Transform parent;
    public Transform PointCheck;
    public float maxSpeed = 50;
    [Header("拉力比例")]
    public float LaLiLength = 10;
    /// <summary>
    /// Each power mark covers 0.2 of the draw, so a full draw lights 5.
    /// </summary>
    float ScaleLength = 0.2f;
    Vector2 pointen;
    Vector2 pointcheck;
    Vector2 pointst;
    public Transform parenachy;
    public GameObject arrchypreabfab;
    GameObject arrchy;
    public GameObject cung;
    Vector3 pos;
    Vector3 rotay;
    Vector3 position;
    public List<GameObject> Listarrchy = new List<GameObject>(); //đầu mũi tên
    public float GetNewArrchyTime = .5f;
    public List<GameObject> AllBody = new List<GameObject>();  //cơ quan trên nhân vật
    bool getdown;
    float drawAmount;
    Styletouch gettouch= Styletouch.isnull;

    private float currSpeed;
    [SerializeField]
    private Transform powerful;

    private bool m_IsBusy;
    public Transform ob;
    float force = 50f;
    float forcePosition = 1f;
    public RoleType RoleType;
    int index = 1;
    public void Awake()
    {
        // GetComponentsInChildren skips inactive children by default, so only colliders active at
        // Awake are wired.
        var list = GetComponentsInChildren<OnRoleCollider>().ToList();
        list.ForEach(m => m.InitData(RoleType, OnCollArrow));
    }

    void OnCollArrow(ArrowCtrl arrowCtrl, OnRoleCollider roleCollider)
    {
        // Once dead, further hits are ignored, including the sound.
        if (isdie) return;
        SoundManager.Instance.GetSoundHit();
        // Only an object named exactly "Arrow" is passed false and does not follow. Any other
        // name, such as a clone's "Arrow(Clone)", follows the struck part.
        if (arrowCtrl.gameObject.name == "Arrow")
        {
            arrowCtrl.CompleteCollision(false);
        }
        else
        {
            arrowCtrl.CompleteCollision(true);
            arrowCtrl.FollowTarget(roleCollider.transform);
        }
        arrowCtrl.SetEffectState(true);
        Debug.Log(string.Format("Player Hit, RoleType:{0}\tBodyType:{1}\thitVal:{2}", arrowCtrl.RoleEnum, roleCollider.BodyType, arrowCtrl.HitVal));
        int hitVal = 0;
        switch (roleCollider.BodyType)
        {
            case BodyType.Hand:
                hitVal = arrowCtrl.HitVal;
                break;
            case BodyType.Foot:
                hitVal = arrowCtrl.HitVal;
                break;
            case BodyType.Head:
                hitVal = arrowCtrl.HitVal * 2;
                break;
            case BodyType.Body:
                hitVal = arrowCtrl.HitVal;
                break;
            // An unknown body type logs an error and returns before any damage.
            default:
                Debug.LogError("bodyType Fail");
                return;
        }
        checkdie -= hitVal;
        Uimanager.instance.StartCoroutine(Uimanager.instance.ChangeValueSlide(-hitVal));
        if (checkdie <= 0)
        {
            // A lethal hit loads the game through GameAdsManager and then dies. Only surviving
            // hits call CheckHp.
            GameAdsManager.LoadGame();
            OnDie();
        }
        else
        {
            Manageritem.instance.CheckHp(transform.position);
        }
    }
    // Use this for initialization
    void Start()
    {
        instance = this;
        GetNewArrchy();
        PointCheck.transform.SetParent(null);
        transform.position = Uimanager.instance.positionplayer.position;
    }

    public void OnDie()
    {
        // The isdie guard makes the ragdoll setup run once; isdie is set only at the end.
        if (!isdie)
        {
            for (int i = 0; i < AllBody.Count; i++)
            {
                // Enabling joints and gravity, then detaching each part, lets the body fall apart
                // freely.
                if (AllBody[i].GetComponent<HingeJoint2D>())
                {
                    AllBody[i].GetComponent<HingeJoint2D>().enabled = true;
                    AllBody[i].GetComponent<Rigidbody2D>().gravityScale = 1;
                    if (AllBody[i].GetComponent<Collider2D>())
                    {
                        AllBody[i].GetComponent<Collider2D>().isTrigger = false;
                    }
                }
                if (AllBody[i].GetComponent<Rigidbody2D>())
                {
                    AllBody[i].GetComponent<Rigidbody2D>().isKinematic = false;
                }
                AllBody[i].transform.SetParent(null);
            }
            powerful.gameObject.SetActive(false);
            cung.AddComponent<Rigidbody2D>();
            cung.GetComponent<EdgeCollider2D>().enabled = true;
            // A random force of up to ±50 per axis is applied at a random offset of up to ±1.
            cung.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(UnityEngine.Random.Range(-force, force), UnityEngine.Random.Range(-force, force)), new Vector2(UnityEngine.Random.Range(-forcePosition, forcePosition), UnityEngine.Random.Range(-forcePosition, forcePosition)));
            if (arrchy)
            {
                arrchy.transform.SetParent(null);
                // The loaded arrow gets a Rigidbody2D only if it has none.
                if (!arrchy.GetComponent<Rigidbody2D>())
                {
                    arrchy.AddComponent<Rigidbody2D>();
                }
                arrchy.GetComponent<Rigidbody2D>().gravityScale = 1;
                arrchy.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(UnityEngine.Random.Range(-force, force), UnityEngine.Random.Range(-force, force)), new Vector2(UnityEngine.Random.Range(-forcePosition, forcePosition), UnityEngine.Random.Range(-forcePosition, forcePosition)));
            }
            isdie = true;
            Uimanager.instance.OnLost();
        }
    }

    void SetArChed()
    {
        Listarrchy.Add(arrchy);
        for (int i = 0; i < 20; i++)
        {
            Listarrchy.Add(Instantiate(arrchypreabfab));
        }
        for (int i = 1; i < Listarrchy.Count; i++)
        {
            Listarrchy[i].SetActive(false);
        }
        rotay = arrchy.transform.localEulerAngles;
        position = arrchy.transform.localPosition;
    }

    void GetNewArrchy()
    {
        arrchy = Instantiate(arrchypreabfab);
        arrchy.transform.SetParent(parenachy);
        // The arrow is placed under parenachy at depth 0.385, using the stored position and rotay.
        arrchy.transform.localPosition = new Vector3(position.x, position.y, .385f);
        arrchy.transform.localEulerAngles = rotay;
        arrchy.SetActive(true);
        var tempCtrl = arrchy.GetComponent<ArrowCtrl>();
        if (tempCtrl == null) return;
        tempCtrl.InitData(RoleType, 50);
        // This is what frees the bow for the next press after a shot.
        m_IsBusy = false;
    }
    
    public void Shot() {

        Vector2 dir = taget.position - parent.position;
        SoundManager.Instance.GetSoundArchiShoot();
        var tempCtrl = arrchy.GetComponent<ArrowCtrl>();
        if (tempCtrl == null) return;
        // For example, drawAmount 0.5 with maxSpeed 50 launches at 25 along the bow direction.
        tempCtrl.Shot(dir.normalized * currSpeed);
        arrchy.transform.SetParent(null);
        Invoke("GetNewArrchy", GetNewArrchyTime);
    }

    IEnumerator DelayForcheck(GameObject archyoff)
    {
        yield return new WaitForSeconds(3f);
    }


    // Update is called once per frame
    void Update()
    {
        if (Uimanager.instance.isPlay)
        {
            pos = Input.mousePosition;
            pos.z = 0f;
            pos = Camera.main.ScreenToWorldPoint(pos);
            PointCheck.position = pos;
            if (!isdie)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (m_IsBusy) return;
                    m_IsBusy = true;
                    powerful.gameObject.SetActive(true);
                    pointst = PointCheck.position;
                    getdown = true;
                    // For a fresh press the angle is 180 − 180 = 0, so the bow starts level.
                    parent.transform.localEulerAngles = new Vector3(0, 0, AngleBetweenVector2(pointst, new Vector2(pointst.x - 1, pointst.y)) - 180f);
                }

                // Only the release of a press that was taken counts, so a release during the reload
                // neither frees the bow nor fires the arrow already in flight.
                if (Input.GetMouseButtonUp(0) && getdown)
                {
                    powerful.gameObject.SetActive(false);
                    getdown = false;
                    pointen = PointCheck.position;
                    // A release without any draw fires nothing and frees the bow at once.
                    currSpeed = drawAmount * maxSpeed;
                    if (currSpeed > 0)
                    {
                        Shot();
                    }
                    else
                    {
                        m_IsBusy = false;
                    }
                    ob.transform.localPosition = new Vector3(0, 0, 0);
                    drawAmount = 0;
                }

                if (getdown)
                {
                    // The draw counts only while the pointer is left of the press point.
                    if (PointCheck.position.x < pointst.x)
                    {
                        // A drag of 5 with LaLiLength 10 gives 0.5. That is 2.5 marks, truncated
                        // to 2 red, and the string is pulled back 0.5.
                        drawAmount = Vector2.Distance(pointst, PointCheck.position);
                        drawAmount = drawAmount / LaLiLength;
                        if (drawAmount >= 1f)
                        {
                            drawAmount = 1f;
                        }
                        float count= drawAmount / ScaleLength;
                        SetLiDuNum((int)count);
                        ob.transform.localPosition = new Vector3(0, 0, -drawAmount);
                        parent.transform.localEulerAngles = new Vector3(0, 0, AngleBetweenVector2(pointst, PointCheck.position) - 180f);
                    }
                }
            }
            else
            {
                powerful.gameObject.SetActive(false);
            }
        }
        else
        {
            powerful.gameObject.SetActive(false);
        }
      
    }

    //拉力
    public List<GameObject> LiDuObj;
    private void SetLiDuNum(int count)
    {
        for (int i = 0; i < LiDuObj.Count; i++)
        {
            // The first count marks turn red and the rest black.
            LiDuObj[i].GetComponent<SpriteRenderer>().color = count>i ? Color.red : Color.black;
        }
    }

    float AngleBetweenVector2(Vector2 center, Vector2 vec2)
    {
         Vector2 v2 = vec2 - center;
        // The angle is measured from +x and made negative when the point is below the center. An
        // offset of (-1, -1) gives -135.
        float sign = ( vec2.y < center.y)? -1.0f : 1.0f;
        return Vector2.Angle(Vector2.right, v2) * sign;
    }
    private void OnDestroy()
    {
        // Body parts detached by OnDie are no longer children, so they must be destroyed here
        // along with the bow and the loaded arrow.
        for (int i = 0; i < AllBody.Count; i++)
        {
            Destroy(AllBody[i]);
        }
        Destroy(arrchy);
        Destroy(cung);
    }

    public void OnRePlay()
    {
        // Replaying loads a fresh arrow without waiting for the reload delay.
        GetNewArrchy();
    }
}
