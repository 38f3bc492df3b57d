/*
 * Controls the player character. FixedUpdate tests for ground with an overlap circle at
 * groundCheck, sets crouching while S is held on the ground, and when not crouched sets horizontal
 * velocity from the Horizontal axis and flips the sprite to match. Update adds the jump force,
 * TakeDamage lowers HP and reloads the level through Death at zero, and a changeAudio trigger
 * switches the music to the boss clip.
 */
using UnityEngine;

public class playerController : MonoBehaviour {

	Animator anim;

	public float maxSpeed = 8f;

	public bool facingRight = true;
	private bool dead;

	public float velocity;
	public int HP = 10;
	private AudioSource aud;
	public bool crouched;

	public bool grounded;
	public Transform groundCheck;
	private float groundRadius = 0.2f;
	public LayerMask whatIsGround;
	public float jumpForce = 780f;
	public AudioClip aud1;
	public AudioClip aud2;
	public AudioClip jump;
	public AudioClip boss;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		aud = GetComponent <AudioSource> ();
	}
	
	void FixedUpdate () {

		grounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround);
		anim.SetBool("Ground",grounded);
		velocity = GetComponent<Rigidbody2D> ().velocity.x;
		anim.SetFloat ("vSpeed", GetComponent<Rigidbody2D>().velocity.y);

		if (grounded == true && Input.GetKey (KeyCode.S)) {
						crouched = true;
						anim.SetBool ("crouch", true);
				}
		
		// Crouch only changes on the ground, so releasing S in the air keeps the crouch until
		// landing.
		if (grounded == true && !Input.GetKey (KeyCode.S)) {
			
			crouched = false;
			anim.SetBool ("crouch", false);
		}


				if (crouched == false) {
						float move = Input.GetAxis ("Horizontal");
						anim.SetFloat ("speed", Mathf.Abs (move));




						// Keeps vertical velocity so gravity and jumps survive; an axis of 0.5
						// with maxSpeed 8 gives an x speed of 4.
						GetComponent<Rigidbody2D> ().velocity = new Vector2 (move * maxSpeed, GetComponent <Rigidbody2D> ().velocity.y);

						if (move > 0 && !facingRight)
								flip ();
						else if (move < 0 && facingRight)
								flip ();
				}
	}

	void Update()
	{	
		// Read in Update because GetKeyDown holds only for the frame the key went down; timeScale
		// 0 blocks jumping.
		if (crouched == false && grounded == true && Time.timeScale > 0 && Input.GetKeyDown(KeyCode.Space)) {
						AudioSource.PlayClipAtPoint (jump, transform.position);
						anim.SetBool ("Ground", false);

						GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, jumpForce));
				
		}
		if (Input.GetKeyDown(KeyCode.Space) && Input.GetKeyDown(KeyCode.S))
		{

			if(GetComponent<Rigidbody2D>().velocity.y == 0){
				anim.SetBool ("crouch", false);
				
			}
		}

		
	}

	void OnCollisionEnter2D(Collision2D col)
		{
		if(col.gameObject.tag == "weaponUpgrade")
		{
			AudioSource.PlayClipAtPoint(aud1, transform.position);
		}

		else if (col.gameObject.tag == "healthUpgrade"){
			AudioSource.PlayClipAtPoint(aud1, transform.position);
		}
		}

	void OnTriggerEnter2D (Collider2D col){
		if(col.gameObject.tag == "changeAudio")
		{
			aud.clip = boss;
			aud.Play();
		}
	}
	public void TakeDamage()
	{
		gameObject.GetComponent<weapon> ().fireRate = 0f;
		HP--;
		AudioSource.PlayClipAtPoint(aud2, transform.position);
		if( HP <= 0 && dead == false){
		Death();
		}
	}



	public void Death (){
		
		// Reloads the scene that is currently loaded, which resets the level and the player.
		Application.LoadLevel(Application.loadedLevel);
		
		
	}
	
	
	void flip ()
	{
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
		
		
	}

}
