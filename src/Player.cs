/*
 * Shot adds a Rigidbody2D to this object and sets its velocity to zero.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	void Start () 
	{
	}

	public void Shot()
	{
		gameObject.AddComponent<Rigidbody2D>();
		GetComponent<Rigidbody2D>().velocity = new Vector2();
	}

	void Update () 
	{
		
	}
}
