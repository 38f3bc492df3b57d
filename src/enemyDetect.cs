using UnityEngine;

public class enemyDetect : MonoBehaviour {
	public bool trigger;
	// Use this for initialization
	void Start () {
	
	}

	public void OnTriggerStay2D(Collider2D col) {

		trigger = true;
		gameObject.GetComponentInParent<enemy> ().TriggerStaying2D(col);
	}
	
	public void OnTriggerExit2D (Collider2D col)
	{
		trigger = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
