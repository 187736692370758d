/*
 * Moves an object along its right axis at MoveSpeed while bobbing along its up axis in a sine
 * wave, shifting it 30 units right whenever it passes x = -5. Props use it. An HP-tagged copy
 * hides itself at Start, and OnEnableHp returns it to the position recorded in Awake.
 * OnEnablePaticcal spawns the heal particle and hides the prop. OnDestroyOb releases child 2 and
 * destroys the object, acting only on its first call.
 */
using UnityEngine;

public class FlyflowSin : MonoBehaviour {

    Vector3 axis;
    Vector3 pos;
    public float frequency = 20.0f; // Speed of sine movement
    public float magnitude = 0.5f; // Size of sine movement
    public float MoveSpeed = 5f;
    public GameObject TypeLoaiDan;
    public GameObject hpPaticcal;
    public GameObject showpaticcalaa;
    public float TimeDeath = 10f;
    public Vector3 ptvate;

    void Awake()
    {
        // Spawn point captured before Start, so OnEnableHp can return here.
        ptvate = transform.position;
    }
	// Use this for initialization
	void Start () {
         pos = transform.position;
         axis = transform.up;
         if(gameObject.CompareTag("hp"))
         {
             gameObject.SetActive(false);
         }

    }
	
	// Update is called once per frame
	void Update () {
        // pos is the un-bobbed base path, and the sine offset is added on top each frame.
        pos += transform.right * Time.deltaTime * MoveSpeed;
        transform.position = pos + axis * Mathf.Sin(Time.time * frequency) * magnitude;
        if (transform.position.x < -5)
        {
            transform.Translate(30, 0, 0);
            // pos has to move too, because the next frame rebuilds the position from pos.
            pos += transform.right * 30;
        }
    }

    public void OnEnableHp()
    {
        transform.position = ptvate;
        pos = transform.position;
    }
    public void OnEnablePaticcal()
    {
        Instantiate(hpPaticcal, transform.position, Quaternion.identity);
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
    }

    void OnTriggerEnter2D(Collider2D other) {
    }

    private int destroyCalls;
    public void OnDestroyOb()
    {
        destroyCalls++;
        // Destroy is delayed 0.1 s, so repeated calls in that window must not detach another
        // child.
        if (destroyCalls==1)
        {
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(2).SetParent(null);
            Destroy(gameObject, 0.1f);
        }


    }
}
