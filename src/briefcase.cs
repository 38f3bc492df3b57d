/*
 * Damages a player it hits, and is destroyed by any collision.
 */
using UnityEngine;

public class briefcase : MonoBehaviour {

	void OnCollisionEnter2D (Collision2D col){
		if(col.gameObject.tag =="Player")
		{
			col.gameObject.GetComponent<playerController> ().TakeDamage ();
		}
		Destroy (gameObject);
	}
}
