using UnityEngine;

public class fallDeath : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Player") {
			col.gameObject.GetComponent<playerController>().Death();			
			Debug.LogError("collided");
		}
		else if (col.gameObject.tag == "enemy") {
			col.gameObject.GetComponent<enemy>().Death();			
			Debug.LogError("collided");
			
		}
	}

}
