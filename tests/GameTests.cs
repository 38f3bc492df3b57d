// One test a job of the scripts, through the example's scenes. Engine state is static: the tests run one at a time.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a level of the example game and drives it frame by frame with held keys,
/// buttons and a horizontal axis, then checks what the scripts leave behind: object positions and
/// velocities, the loaded level, time scale, drawn GUI and sounds. The helpers look objects up by
/// name on every call, because a level load marks the old scene objects gone and builds a new
/// scene, so a reference kept across a reload no longer points at the live object. Engine and host
/// state is static and shared, so tests must not run in parallel.
/// </summary>
public class GameTests {
	static GameObject Find (string name) { return GameObject.Find (name); }
	static playerController Player { get { return Find ("character").GetComponent<playerController> (); } }
	static enemy Enemy { get { return Find ("enemy").GetComponent<enemy> (); } }
	static Rigidbody2D Body (string name) { return Find (name).GetComponent<Rigidbody2D> (); }
	static void Put (string name, float x, float y) { Find (name).transform.position = new Vector3 (x, y); }
	/// <summary>
	/// Host.sounds is filled by AudioSource.Play and PlayClipAtPoint and cleared by Host.Start, so
	/// this sees every clip played since the level was started or the list was last cleared by
	/// hand.
	/// </summary>
	static bool Played (string clip) { return Host.sounds.Any (s => s.name == clip); }
	static int Lasers () { return GameObject.FindGameObjectsWithTag ("laser").Length; }

	/// <summary>
	/// Draws are cleared at the start of each frame and refilled by OnGUI, so the label must have
	/// been drawn in the frame before; First throws if it was not.
	/// </summary>
	static void Click (string label) {
		var r = Host.draws.First (d => d.text == label).rect;
		// One unit inside the rect's corner lands on the button, and Host.Frame resets click at
		// the end, so the click lasts exactly one frame.
		Host.click = new Vector2 (r.x + 1, r.y + 1);
		Host.Frame ();
	}

	[Fact]
	public void MainMenuOpensMenusAndLoadsLevels () {
		Game.Start (0);
		var m = Find ("menu").GetComponent<menuScript> ();
		Assert.True (m.mainMenu.enabled && !m.levelMenu.enabled && !m.quitMenu.enabled);
		Game.Press ("Level 1");
		// Level 1 is pressed while only the main menu is shown, and the loaded level stays 0.
		Assert.Equal (0, Application.loadedLevel);
		Game.Press ("Play");
		Assert.True (m.levelMenu.enabled && !m.mainMenu.enabled && !m.startBtn.enabled);
		Game.Press ("Back");
		Assert.True (m.mainMenu.enabled && !m.levelMenu.enabled && m.startBtn.enabled);
		Game.Press ("Exit");
		Assert.True (m.quitMenu.enabled && !m.mainMenu.enabled);
		Game.Press ("No");
		Assert.True (m.mainMenu.enabled && !m.quitMenu.enabled);
		Game.Press ("Exit");
		Game.Press ("Yes");
		Assert.True (Host.quit);
		for (int level = 1; level <= 3; level++) {
			// Host.Start clears quit, so each round begins from a fresh main menu.
			Game.Start (0);
			Game.Press ("Play");
			Game.Press ("Level " + level);
			Assert.Equal (level, Application.loadedLevel);
		}
	}

	[Fact]
	public void PlayerWalksCrouchesAndJumps () {
		Game.Start (1);
		Game.Frames (10, 1);
		Assert.Equal (8, Body ("character").velocity.x);
		Game.Frames (1, -1);
		Assert.True (!Player.facingRight && Player.transform.localScale.x == -1);
		Game.Frames (1);
		// The held names match KeyCode names, since GetKey and GetKeyDown look up key.ToString()
		// in the held set.
		Game.Frames (1, 0, "S");
		var x = Player.transform.position.x;
		// Space was not held in the frame before, so it counts as a fresh press here; the player
		// still neither jumps nor moves while crouched.
		Game.Frames (5, 1, "S", "Space");
		Assert.True (Player.crouched && Player.transform.position.x == x && !Played ("jump"));
		Game.Frames (1);
		Assert.False (Player.crouched);
		Game.Frames (1, 0, "Space");
		Game.Frames (2);
		Assert.True (Played ("jump") && Body ("character").velocity.y > 0 && !Player.grounded);
		// Cleared so the next check sees only sounds from the mid-air press.
		Host.sounds.Clear ();
		Game.Frames (1, 0, "Space");
		Assert.False (Played ("jump"));
		// crouch and jump keys while paused
		Game.Start (1);
		// Escape pauses; with timeScale 0 Host.Frame skips FixedUpdate and body steps, and the S
		// and Space presses during the pause must leave no crouch or jump behind.
		Game.Frames (1, 0, "S", "Escape");
		Game.Frames (1, 0, "Space");
		Game.Frames (1, 0, "Escape");
		Game.Frames (1, 1);
		Assert.True (!Player.crouched && Player.transform.position.x > 0 && !Played ("jump") && Body ("character").velocity.y == 0);
	}

	[Fact]
	public void WeaponFiresFromFirePointTheWayThePlayerFaces () {
		Game.Start (1);
		Game.Frames (1, 0, "Fire1");
		var shot = Find ("laser(Clone)");
		// The third argument is the number of decimal places compared.
		Assert.Equal (0.8f, shot.transform.position.x, 3);
		Assert.Equal (1.4f, shot.transform.position.y, 3);
		Assert.True (shot.GetComponent<Rigidbody2D> ().velocity.x == 20 && Played ("laser"));
		Game.Frames (1, -1);
		Game.Frames (1, 0, "S");
		Game.Frames (1, 0, "S", "Fire1");
		var low = GameObject.FindGameObjectsWithTag ("laser").Last ();
		Assert.Equal (1.2f, low.transform.position.y, 3);
		Assert.True (low.transform.position.x < 0 && low.GetComponent<Rigidbody2D> ().velocity.x == -20);
		// Fire1 alternates with empty frames because GetButtonDown is true only when the button
		// was not held in the frame before.
		for (int i = 0; i < 4; i++) {
			Game.Frames (1);
			Game.Frames (1, 0, "Fire1");
		}
		Assert.Equal (4, Lasers ());
		Game.Start (1);
		Game.Frames (1, 0, "Escape");
		Game.Frames (1, 0, "Fire1");
		Player.GetComponent<weapon> ().fireRate = 1;
		Game.Frames (1, 0, "Fire1");
		Assert.Equal (0, Lasers ());
	}

	[Fact]
	public void EnemyPatrolsTurnsStopsAndHurtsByTouch () {
		Game.Start (1);
		Assert.True (!Enemy.facingRight && Body ("enemy").velocity.x == -2);
		// At fixedDeltaTime 0.02 and timeScale 1, 150 frames are 3 seconds of game time.
		Game.Frames (150);
		Assert.True (Enemy.facingRight && Body ("enemy").velocity.x == 2);
		Put ("enemy", 49, 1);
		Game.Frames (2);
		Assert.False (Enemy.facingRight);
		Game.Start (1);
		Put ("character", 22, 1.2f);
		Game.Frames (150);
		Assert.Equal (0, Body ("enemy").velocity.x);
		Assert.Equal (25, Enemy.transform.position.x, 1);
		Game.Start (1);
		Put ("character", 29, 1.2f);
		Game.Frames (1);
		Assert.Equal (9, Player.HP);
	}

	[Fact]
	public void EnemyTurnsToThePlayerAndThrowsBriefcasesOnACoolDown () {
		Game.Start (1);
		Put ("character", 33, 1.2f);
		Game.Frames (3);
		Assert.True (Enemy.facingRight);
		Assert.True (Body ("briefcase(Clone)").velocity.x > 0);
		// Time.time advances by deltaTime (0.02) after each frame, so a cool-down of about one
		// second set during these frames leaves between 0.9 and 1 to go.
		Assert.InRange (Enemy.timeToFire - Time.time, 0.9f, 1f);
		Assert.False (Enemy.GetComponent<Animator> ().GetBool ("shooting"));
	}

	[Fact]
	public void LasersKillTheEnemyWhichMayDropHealth () {
		// Finds the first seed whose first Range(0, 10) draw is 7, then reseeds after Start so the
		// game's next draw repeats it; the drop check below relies on that value.
		int seed = Enumerable.Range (0, 100).First (s => { Random.InitState (s); return Random.Range (0, 10) == 7; });
		Game.Start (1);
		Random.InitState (seed);
		var anim = Enemy.GetComponent<Animator> ();
		for (int i = 0; i < 4; i++) {
			Game.Frames (1, 0, "Fire1");
			Game.Frames (1);
		}
		Game.Frames (150);
		Assert.True (anim.GetBool ("dead") && Played ("hit") && Played ("enemyDeath"));
		Assert.Null (Find ("enemy"));
		Assert.NotNull (Find ("healthUpgrade(Clone)"));
		Assert.Equal (0, Lasers ());
		Game.Frames (1, 0, "Fire1");
		Assert.Equal (1, Lasers ());
	}

	[Fact]
	public void BriefcaseHurtsThePlayer () {
		Game.Start (1);
		Player.GetComponent<weapon> ().fireRate = 1;
		Put ("character", 27, 1.2f);
		Game.Frames (20);
		Assert.True (Player.HP == 9 && Played ("hurt") && Player.GetComponent<weapon> ().fireRate == 0);
		Assert.Null (Find ("briefcase(Clone)"));
	}

	[Fact]
	public void DamageCostsHPAndDeathRestartsTheLevel () {
		Game.Start (2);
		var first = Player;
		first.GetComponent<weapon> ().fireRate = 1;
		first.TakeDamage ();
		Assert.True (first.HP == 9 && Played ("hurt") && first.GetComponent<weapon> ().fireRate == 0);
		for (int i = 0; i < 9; i++)
			first.TakeDamage ();
		// Application.LoadLevel only records the level and Host.Frame loads it at the end of the
		// frame, so one frame is needed before the restart is visible.
		Game.Frames (1);
		Assert.True (!first && Player.HP == 10 && Application.loadedLevel == 2);
	}

	[Fact]
	public void HealthBarShowsHPInItsColour () {
		Game.Start (1);
		// Index 1 depends on the order of the draws in OnGUI. The bar shows 6 pixels per HP: 10 HP
		// is 60 high at y 40, and after 4 damage 6 HP is 36 high at y 40 + 24 = 64, so its bottom
		// stays at 100.
		var bar = Host.draws[1];
		Assert.Equal (new Rect (20, 40, 20, 60), bar.rect);
		// Later colour checks read this first frame's style again, so they see a new colour only
		// if that style's texture is recoloured rather than replaced.
		Assert.Equal (Color.green, bar.style.normal.background.GetPixel (0, 0));
		for (int i = 0; i < 4; i++)
			Player.TakeDamage ();
		Game.Frames (1);
		Assert.Equal (new Rect (20, 64, 20, 36), Host.draws[1].rect);
		Assert.Equal (Color.yellow, bar.style.normal.background.GetPixel (0, 0));
		for (int i = 0; i < 3; i++)
			Player.TakeDamage ();
		Game.Frames (1);
		Assert.Equal (Color.red, bar.style.normal.background.GetPixel (0, 0));
	}

	[Fact]
	public void PickupsGiveHealthAndAutoFire () {
		Game.Start (1);
		Put ("character", 6, 1.2f);
		Game.Frames (1);
		// Starting from 10 HP, the health pickup adds 2.
		Assert.True (Player.HP == 12 && Find ("healthUpgrade") == null && Played ("pickup"));
		Put ("character", 8, 1.2f);
		Game.Frames (1);
		Assert.True (Player.GetComponent<weapon> ().fireRate == 1 && Find ("weaponUpgrade") == null);
		// 40 frames is 0.8 seconds of holding Fire1 with auto fire on.
		Game.Frames (40, 0, "Fire1");
		Assert.Equal (5, GameObject.FindGameObjectsWithTag ("laser").Count (g => g.name == "laserAuto(Clone)"));
		// Damage resets fireRate to 0, and the 150 frames let the earlier lasers go before the
		// single press.
		Player.TakeDamage ();
		Game.Frames (150);
		Game.Frames (1, 0, "Fire1");
		Assert.Single (GameObject.FindGameObjectsWithTag ("laser"), g => g.name == "laser(Clone)");
	}

	[Fact]
	public void GooAndPitRestartTheLevelAndPitRemovesEnemies () {
		// The first point is in the goo, the second in the pit.
		foreach (var (x, y) in new[] { (-6f, 1.2f), (20f, -20f) }) {
			Game.Start (1);
			var first = Find ("character");
			Put ("character", x, y);
			Game.Frames (1);
			Assert.True (!first && Find ("character"));
		}
		// The scene is the level 1 rebuilt in the loop's last round.
		Put ("enemy", 20, -20);
		Game.Frames (1);
		Assert.Null (Find ("enemy"));
	}

	[Fact]
	public void LevelExitLoadsTheNextLevel () {
		Game.Start (1);
		Put ("character", 44, 1.2f);
		Game.Frames (1);
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void CameraFollowsAheadOfThePlayer () {
		Game.Start (1);
		Game.Frames (3);
		var cam = Find ("camera").transform;
		Assert.InRange (cam.position.x, 0.1f, 3.9f);
		Game.Frames (200);
		Assert.Equal (4, cam.position.x, 1);
		Game.Frames (1, -1);
		Game.Frames (200);
		Assert.Equal (Player.transform.position.x - 4, cam.position.x, 1);
	}

	[Fact]
	public void PauseStopsTimeUntilUnpaused () {
		Game.Start (1);
		Game.Frames (1, 0, "Escape");
		var t = Time.time;
		Game.Frames (5, 1);
		Assert.True (Time.timeScale == 0 && Time.time == t && Player.transform.position.x == 0);
		Assert.Equal (new[] { "Game Is Paused", "Click To Unpause", "Main Menu", "Quit" }, Host.draws.Where (d => d.text != null).Select (d => d.text));
		Game.Frames (1, 0, "Escape");
		Assert.Equal (1, Time.timeScale);
		Game.Frames (1);
		Game.Frames (1, 0, "Escape");
		Click ("Click To Unpause");
		Assert.Equal (1, Time.timeScale);
		Game.Frames (1);
		Game.Frames (1, 0, "Escape");
		// Quit only sets Host.quit and loads no level, so the pause menu is still drawn for the
		// next click.
		Click ("Quit");
		Assert.True (Host.quit);
		Click ("Main Menu");
		// Host's level load does not touch timeScale, so the 1 here comes from the scripts undoing
		// the pause.
		Assert.True (Application.loadedLevel == 0 && Time.timeScale == 1);
	}

	[Fact]
	public void ConveyorPushesThePlayerLeftWhileOn () {
		Game.Start (1);
		// With the conveyor off, the player placed on it stays at x 14.
		Find ("conveyor").GetComponent<pushBack> ().on = false;
		Put ("character", 14, 1.2f);
		Game.Frames (10);
		Assert.Equal (14, Player.transform.position.x);
		Find ("conveyor").GetComponent<pushBack> ().on = true;
		Game.Frames (10);
		Assert.True (Player.transform.position.x < 14);
	}

	[Fact]
	public void ChangeAudioTriggerPlaysTheBossMusic () {
		Game.Start (1);
		Put ("character", 18, 1.2f);
		Game.Frames (1);
		Assert.True (Player.GetComponent<AudioSource> ().clip.name == "boss" && Played ("boss"));
	}
}
