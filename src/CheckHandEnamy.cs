using UnityEngine;

/// <summary>
/// Has no behaviour; adding code here changes nothing the enemy hand does today.
/// </summary>
public class CheckHandEnamy : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
