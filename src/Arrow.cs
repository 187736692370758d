using UnityEngine;

public class Arrow : MonoBehaviour {
    // Use this for initialization
    public bool inshot;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The velocity check skips a zero vector, which gives LookRotation nothing to face.
        if(inshot && GetComponent<Rigidbody2D>().velocity!=Vector2.zero)
        {
            transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody2D>().velocity);
        }
	}
}
