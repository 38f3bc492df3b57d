using UnityEngine;

public class healthPickup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D (Collision2D col){
		if(col.gameObject.tag =="Player")
		{
			col.gameObject.GetComponent<playerController> ().HP = col.gameObject.GetComponent<playerController> ().HP + 2;
			Destroy (gameObject);
		}


	}
}
