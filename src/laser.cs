/*
 * Hurts an enemy it hits, and is destroyed by any collision.
 */
using UnityEngine;

public class laser : MonoBehaviour {

	void OnCollisionEnter2D (Collision2D col){
		if(col.gameObject.tag =="enemy")
		{
			col.gameObject.GetComponent<enemy> ().Hurt ();
		}
		Destroy (gameObject);
	}
}
