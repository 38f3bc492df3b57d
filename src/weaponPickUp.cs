/*
 * On touching the player, gives its weapon this fireRate and disappears.
 */
using UnityEngine;

public class weaponPickup : MonoBehaviour {

	public float fireRate = 1f;

	void OnCollisionEnter2D (Collision2D col){
		if(col.gameObject.tag =="Player")
		{
			col.gameObject.GetComponent<weapon> ().fireRate = fireRate;
			Destroy (gameObject);
		}
	}
}
