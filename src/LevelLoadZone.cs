using UnityEngine;

public class LevelLoadZone : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Player") {
			Application.LoadLevel(level);
			Debug.LogError ("Load level "+ level);
				}

		}

	public int level;

}
