/*
 * Drives an enemy that walks at a fixed speed and turns around when it hits an obstacle or ground
 * collider. It also aims shots at the player while the player stays inside a child trigger.
 * enemyDetect forwards that trigger contact to TriggerStaying2D, which turns the enemy toward the
 * player and sets the animator's shooting flag on a cooldown kept in timeToFire. shootPlayer
 * spawns the projectile and clears that flag. Hurt counts HP down and starts the dead animation,
 * and Death may drop a health pickup before destroying the object.
 */
using UnityEngine;

public class enemy : MonoBehaviour {


	/// <summary>
	/// Time.time after which the next shot may be set up; 0 lets the first shot start at once.
	/// </summary>
	public float timeToFire;

	public float moveSpeed = 3000f;
	public Vector2 moveAmount;
	public int HP = 2;
	public AudioClip aud1;
	public AudioClip aud2;
	public float maxSpeed = 1f;
	public bool facingRight = true;
	public float projectileSpeed = 10f;
	Animator anim;
	private Rigidbody2D rb;
	Transform t;
	public bool entered;
	Transform enemyFirePoint;
	public LayerMask whatToHit;
	// Use this for initialization
	void Start () {
		enemyFirePoint = transform.FindChild("enemyFirePoint");
		rb = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();

	}
	public enemyDetect detect;
	public Collider2D childCol;
	public float velocity;
	void FixedUpdate () {

		// Rescales the current velocity to length moveSpeed and keeps its direction; a zero
		// velocity stays zero, because normalizing a zero vector gives zero.
		rb.velocity = rb.velocity.normalized*moveSpeed;

		if (rb.velocity.x == 0) {
			anim.SetBool("walking", false);
		}
		else{anim.SetBool("walking", true);}

		velocity = GetComponent<Rigidbody2D> ().velocity.x;

		// If the body moves against facingRight, velocity is reset to a purely horizontal push in
		// the facing direction, which drops any vertical part.
		if(facingRight == true && GetComponent<Rigidbody2D>().velocity.x < 0 )
		{
				GetComponent<Rigidbody2D>().velocity = new Vector2(moveSpeed, 0);
		}
		else if (facingRight == false && GetComponent<Rigidbody2D>().velocity.x > 0)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(-moveSpeed, 0);
		}





	}

	public bool triggered;
	public Transform player;
	public bool dead;
	public Rigidbody2D briefcase;
	public Rigidbody2D health;

	void OnCollisionEnter2D (Collision2D other){
		entered = true;
		if(other.gameObject.tag == "Player")
		{
			other.gameObject.GetComponent<playerController> ().HP --;
		}

		if(other.gameObject.tag == "obstacle") {
				// While the player is inside the detection area, hitting an obstacle stops the
				// enemy instead of turning it around.
				if (triggered == false) {
						Flip ();
				} else {
						GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);

				}
		} else if (other.gameObject.tag == "ground") { 
				Flip ();
		}
		
	}

	void OnCollisionExit2D (Collision2D other){
			entered = false;
			triggered = false;
			

		
	}
	public void TriggerStaying2D (Collider2D col){

		triggered = true;
		if(col.gameObject.tag == "Player")
		{
		// Player on the left while facing right: turn, and start a shot only after the cooldown,
		// with the next one allowed 3 seconds later; a shot at Time.time 10 blocks the next until
		// after 13.
		if (player.position.x < transform.position.x && facingRight == true){
				Flip ();

				if (Time.time > timeToFire)
				{
					timeToFire = Time.time + 3;
					anim.SetBool("shooting", true);

				}
			}
		else if (player.position.x < transform.position.x && facingRight == false){
			
			
			if (Time.time > timeToFire)
			{
				timeToFire = Time.time + 1;
				anim.SetBool("shooting", true);
				
			}
		}
		else if (player.position.x > transform.position.x && facingRight == true){
		
			
			if (Time.time > timeToFire)
			{
				timeToFire = Time.time + 1;
				anim.SetBool("shooting", true);
				
			}
		}
		else if (player.position.x > transform.position.x && facingRight == false){
			// Player on the right while facing left: turn and set shooting without checking or
			// moving timeToFire.
			Flip ();

				
				anim.SetBool("shooting", true);
			
			}
		}
		}



	public void Hurt (){
		
		AudioSource.PlayClipAtPoint(aud1, transform.position);
		HP -- ;	
		// With the default HP of 2, the second call reaches 0, plays aud2 and starts the death
		// animation.
		if(HP <= 0 && dead == false){
			AudioSource.PlayClipAtPoint(aud2, transform.position);

			anim.SetBool ("dead",true);
		}

		
	}

	public void Death(){
		
		// Integer Random.Range excludes its max, so rand is 0 to 9, and 3 of the 10 values drop
		// health: a 30% chance.
		int rand = Random.Range(0,10);
		if (rand == 6 || rand == 7 || rand == 8) {
						Instantiate (health, rb.position, Quaternion.Euler (new Vector3 (0, 0, 0)));
				}

		Destroy (this.gameObject);	
		
	}

	public void shootPlayer (){
		Vector2 enemyFirePosition = new Vector2(enemyFirePoint.position.x, enemyFirePoint.position.y);

		if (facingRight == true) {

						Rigidbody2D briefcaseShot = Instantiate (briefcase, enemyFirePosition, Quaternion.Euler (new Vector3 (0, 0, 0))) as Rigidbody2D;	
						// Horizontal speed is fixed at projectileSpeed, and vertical speed is the
						// raw height gap to the player; a player 2 units higher gives (10, 2) with
						// the defaults.
						briefcaseShot.velocity = new Vector2(projectileSpeed, player.transform.position.y - transform.position.y);
				} else {
			
			Rigidbody2D briefcaseShot = Instantiate (briefcase, enemyFirePosition, Quaternion.Euler (new Vector3 (0, 0, 0))) as Rigidbody2D;	
			briefcaseShot.velocity = new Vector2(-projectileSpeed, player.transform.position.y - transform.position.y);
		}
		anim.SetBool ("shooting",false);
		
	}
	
		
		/// <summary>
		/// Reverses facingRight, sets velocity to moveSpeed in the new direction and mirrors the
		/// sprite by negating localScale.x.
		/// </summary>
		public void Flip (){
		if(facingRight == true)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(-moveSpeed, 0);
			facingRight = false;
		}
		else if (facingRight == false)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(moveSpeed, 0);
			facingRight = true;
		}
		
		
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
		
		
	}
		

}
