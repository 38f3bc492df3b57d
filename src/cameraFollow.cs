/*
 * Moves the camera smoothly toward the player with SmoothDamp, leading 4 units in the facing
 * direction read from the playerController on the object named character. It re-centres
 * vertically, 4 units high, when the player is above the camera or more than a third of the view
 * height below it. In between, it keeps its height and only tracks sideways.
 */
using UnityEngine;

public class cameraFollow : MonoBehaviour {

	public Transform player;
	playerController p;
	// Use this for initialization
	void Start () {
		p = GameObject.Find ("character").GetComponent<playerController>();
	}

	float distance;
	public float dampTime = 0.15f;

	private Vector3 velocity = Vector3.zero;
	public float xOffset = 6.0f; // set to the offset value you want
	public float yOffset = 6.0f;
	void FixedUpdate () 
	{	
		if (player)
		{	
			
			// orthographicSize is half the view height, so a size of 5 gives 10, and the lower
			// limit sits 3.33 units below the camera centre.
			float vertExtent = Camera.main.orthographicSize *2;

			if(player.transform.position.y > transform.position.y || player.transform.position.y < transform.position.y - vertExtent / 3)
			{	
				Vector3 point = GetComponent<Camera>().WorldToViewportPoint(player.position);
				// The world offset from the screen centre to the player, measured at the player's
				// viewport depth.
				Vector3 delta = player.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
				Vector3 destination = transform.position + delta;
				if(p.facingRight == true){
					destination.y += 4;
					destination.x += 4;
				}
				else if(p.facingRight == false){
					destination.y += 4;
					destination.x -= 4;
				}
				transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
			
			}

			else if(player.transform.position.y < transform.position.y)
			{
				Vector3 point = GetComponent<Camera>().WorldToViewportPoint(player.position);
				Vector3 delta = player.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
				Vector3 destination = transform.position + delta;
				if(p.facingRight == true){
					destination.y = transform.position.y;
					destination.x += 4;
				}
				else if(p.facingRight == false){
					destination.y = transform.position.y;
					destination.x -= 4;
				}
				transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
			}
		}
	}
}
