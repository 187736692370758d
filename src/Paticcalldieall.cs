using UnityEngine;

/// <summary>
/// Kill-all effect. It plays its sound once, drifts up and to the left, and removes itself after 3
/// s.
/// </summary>
public class Paticcalldieall : MonoBehaviour {
	// Use this for initialization
	void Start () {
        SoundManager.Instance.killAll.Play();
        Destroy(gameObject, 3);
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(new Vector2(-6,18)*Time.deltaTime);
	}
}
