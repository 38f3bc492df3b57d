using UnityEngine;

public class KillArea : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
				col.gameObject.GetComponent<playerController> ().Death ();
				Debug.LogError("Death by goo");
			}
	}
}
