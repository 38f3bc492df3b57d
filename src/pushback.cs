/*
 * While a Player-tagged collider stays in the trigger and on is true, pushes its body left with a
 * fixed force each step and records its horizontal velocity.
 */
using UnityEngine;

public class pushBack : MonoBehaviour {
	public bool on = true;
	public float speed = 600f;
	// Use this for initialization
	public float beltVelocity;
	public Vector2 offset;

	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	 void OnTriggerStay2D (Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
						if (on == false) {
								return;
						}

						beltVelocity = speed * Time.deltaTime;
						col.gameObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-100, 0));

			velocity = col.gameObject.GetComponent<Rigidbody2D> ().velocity.x;
				}

	




	}

	public float velocity;
}
