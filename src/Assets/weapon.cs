/*
 * Fires laser projectiles for the player at the root of this object's hierarchy, spawning them at
 * a child named "firePoint". Awake caches the player controller and the fire point. Each frame,
 * Update reads the Fire1 button, picks one of two modes from fireRate, plays a clip and calls
 * shoot. shoot spawns the prefab for that mode, lowering it when the player crouches, and gives it
 * a horizontal velocity whose sign follows the player's facing.
 */
using UnityEngine;

public class weapon : MonoBehaviour {

    public Rigidbody2D laser;
    public Rigidbody2D laserAuto;
    public float laserSpeed = 200f;
    public float damage = 10f;
    /// <summary>
    /// Zero selects single-shot mode, which fires once per press; any other value selects
    /// hold-to-fire mode, with shots 0.16 / fireRate seconds apart.
    /// </summary>
    public float fireRate;
    public float fireDistance = 100f;

    public LayerMask whatToHit;


    /// <summary>
    /// Earliest Time.time at which the next held-button shot may fire; it starts at 0, so the first
    /// shot fires at once.
    /// </summary>
    private float timeToFire;
    private Transform firePoint;
    private playerController player;
    private GameObject[] lasers;

    public AudioClip aud1;

    public AudioClip aud2;

    

    void Awake() {
		// The controller is looked up on the root, so this weapon must sit under the player
		// object; shoot reads its crouched and facingRight flags.
		player = transform.root.GetComponent<playerController>();
		firePoint = transform.FindChild("firePoint");
		if (firePoint == null) {
			Debug.LogError("No FirePoint");
		}
	}

    void Update()
    {
        if (fireRate == 0)
        {
            if (Time.timeScale > 0 && Input.GetButtonDown("Fire1"))
            {
                // Counts tagged lasers already in the scene: with three or fewer the shot fires,
                // so up to four can exist at once; with more, the press is ignored and no clip
                // plays.
                lasers = GameObject.FindGameObjectsWithTag("laser");

                if (lasers.Length <= 3 )
                {
                    AudioSource.PlayClipAtPoint(aud1, player.transform.position);
                    shoot();
                }
            }
        }
        else
        {
            // The Time.timeScale check blocks firing while the game is paused.
            if (Time.timeScale > 0 && Input.GetButton("Fire1") && Time.time > timeToFire)
            {
                // For example, a fireRate of 2 gives 0.16 / 2 = 0.08 seconds between shots.
                timeToFire = Time.time + 0.16f / fireRate;
                AudioSource.PlayClipAtPoint(aud2, player.transform.position);
                shoot();
            }
        }
    }
	void shoot() {

        
        // Same mode test as Update: single-shot mode spawns laser, and hold-to-fire mode spawns
        // laserAuto.
        if (fireRate == 0)
        {
            if (player.crouched == true)
            {
                // Crouching lowers the spawn point by 0.2 units.
                Vector2 firePointPosition = new Vector2(firePoint.position.x, firePoint.position.y - 0.2f);

                if (player.facingRight == true)
                {
                    Rigidbody2D newBullet = Instantiate(laser, firePointPosition, Quaternion.Euler(new Vector3(0, 0, 0))) as Rigidbody2D;
                    // Velocity is along x only: positive when facing right, negative when facing
                    // left. Every projectile spawns with zero rotation.
                    newBullet.velocity = new Vector2(laserSpeed, 0);
                }
                else
                {
                    Rigidbody2D newBullet = Instantiate(laser, firePointPosition, Quaternion.Euler(new Vector3(0, 0, 0))) as Rigidbody2D;
                    newBullet.velocity = new Vector2(-laserSpeed, 0);
                }
            }
            else
            {

                Vector2 firePointPosition = new Vector2(firePoint.position.x, firePoint.position.y);

                if (player.facingRight == true)
                {
                    Rigidbody2D newBullet = Instantiate(laser, firePointPosition, Quaternion.Euler(new Vector3(0, 0, 0))) as Rigidbody2D;
                    newBullet.velocity = new Vector2(laserSpeed, 0);
                }
                else
                {
                    Rigidbody2D newBullet = Instantiate(laser, firePointPosition, Quaternion.Euler(new Vector3(0, 0, 0))) as Rigidbody2D;
                    newBullet.velocity = new Vector2(-laserSpeed, 0);
                }
            }
        }    
        else
        {
            if (player.crouched == true)
            {
                Vector2 firePointPosition = new Vector2(firePoint.position.x, firePoint.position.y - 0.2f);

                if (player.facingRight == true)
                {
                    Rigidbody2D newBullet = Instantiate(laserAuto, firePointPosition, Quaternion.Euler(new Vector3(0, 0, 0))) as Rigidbody2D;
                    newBullet.velocity = new Vector2(laserSpeed, 0);
                }
                else
                {
                    Rigidbody2D newBullet = Instantiate(laserAuto, firePointPosition, Quaternion.Euler(new Vector3(0, 0, 0))) as Rigidbody2D;
                    newBullet.velocity = new Vector2(-laserSpeed, 0);
                }
            }
            else
            {

                Vector2 firePointPosition = new Vector2(firePoint.position.x, firePoint.position.y);

                if (player.facingRight == true)
                {
                    Rigidbody2D newBullet = Instantiate(laserAuto, firePointPosition, Quaternion.Euler(new Vector3(0, 0, 0))) as Rigidbody2D;
                    newBullet.velocity = new Vector2(laserSpeed, 0);
                }
                else
                {
                    Rigidbody2D newBullet = Instantiate(laserAuto, firePointPosition, Quaternion.Euler(new Vector3(0, 0, 0))) as Rigidbody2D;
                    newBullet.velocity = new Vector2(-laserSpeed, 0);
                }
            }
        }
    }

}
