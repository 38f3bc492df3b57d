// The start. It does the engine's part and no more: it builds the scenes out of the scripts in src/
// (level 0 the menu, levels 1-3 a level), sends the contacts and animation events that the engine would,
// runs frames with input, and prints what the scripts did. Art and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game {
	/// <summary>
	/// Ground doubles as a mask bit for the ground check (1 &lt;&lt; 8 = 256); Sight marks the
	/// enemy's view box, which Touch pairs only with the Player layer.
	/// </summary>
	public const int Ground = 8, Player = 9, Sight = 10;
	/// <summary>
	/// Each menu button with its canvas and handler, filled by Button, cleared on each build and
	/// searched by label in Press.
	/// </summary>
	static readonly List<(string label, Canvas canvas, Button button, Action click)> buttons = new List<(string, Canvas, Button, Action)> ();
	/// <summary>
	/// Box pairs that overlapped at the last contact pass; they tell Enter from Stay and give the
	/// pairs that get Exit.
	/// </summary>
	static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

	public static void Main () {
		Start (0);
		Press ("Play");
		Press ("Level 1");
		Print ("menu: Play, Level 1");
		Frames (50, 1);
		Print ("walked right");
		Frames (40, 0, "Fire1");
		Frames (60);
		Print ("shot");
		// Space is held for one frame after frames without it, so it counts as newly pressed
		// there.
		Frames (1, 0, "Space");
		Frames (10);
		Print ("jumped");
	}

	/// <summary>
	/// A destroyed enemy is gone from the scene, so Find gives null and it prints as gone.
	/// </summary>
	static void Print (string what) {
		var p = GameObject.Find ("character");
		var e = GameObject.Find ("enemy");
		Console.WriteLine ($"{what}: level {Application.loadedLevel}, player at ({p.transform.position.x:0.0}, {p.transform.position.y:0.0}) HP {p.GetComponent<playerController> ().HP}, "
			+ $"lasers in flight {GameObject.FindGameObjectsWithTag ("laser").Length}, enemy HP {(e ? e.GetComponent<enemy> ().HP.ToString () : "gone")}, "
			+ $"sounds [{string.Join (", ", Host.sounds.Select (s => s.name))}]");
		// Each report thus lists only the sounds played since the previous one.
		Host.sounds.Clear ();
	}

	// starts the engine at a level and runs its first frame
	public static void Start (int level) {
		// Set before Host.Start, which calls build at once to load the level.
		Host.build = Build;
		Host.contacts = Contacts;
		Host.Start (level);
		// This frame runs the new scripts' Awake and Start.
		Host.Frame ();
	}

	public static void Frames (int n, float axis = 0, params string[] held) {
		for (int i = 0; i < n; i++)
			Host.Frame (axis, held);
	}

	// a click on a menu button, which works while it and its canvas are enabled
	public static void Press (string label) {
		// A copy is walked, so a handler that changes the list does not break the loop; all
		// buttons with the label fire.
		foreach (var b in buttons.ToList ())
			if (b.label == label && b.canvas.enabled && b.button.enabled)
				b.click ();
		// If a handler set Application.next, Host loads that level at the end of this frame, so
		// later input meets the new scene.
		Host.Frame ();
	}

	static void Build (int level) {
		touching.Clear ();
		buttons.Clear ();
		if (level == 0)
			Menu ();
		else
			Level (level);
	}

	static void Menu () {
		var m = new GameObject ("menu").AddComponent<menuScript> ();
		m.mainMenu = new GameObject ("mainMenu").AddComponent<Canvas> ();
		m.levelMenu = new GameObject ("levelMenu").AddComponent<Canvas> ();
		m.quitMenu = new GameObject ("quitMenu").AddComponent<Canvas> ();
		m.startBtn = Button ("Play", m.mainMenu, m.PlayPress);
		m.exitBtn = Button ("Exit", m.mainMenu, m.ExitPress);
		Button ("Level 1", m.levelMenu, m.StartLevel1);
		Button ("Level 2", m.levelMenu, m.StartLevel2);
		Button ("Level 3", m.levelMenu, m.StartLevel3);
		Button ("Back", m.levelMenu, m.BackPress);
		Button ("Yes", m.quitMenu, m.ExitGame);
		Button ("No", m.quitMenu, m.NoPress);
	}

	static Button Button (string label, Canvas canvas, Action click) {
		// No width, so no box: buttons never take part in contacts.
		var b = Make (label, "Untagged", 0, 0, 0, 0, canvas.transform).AddComponent<Button> ();
		buttons.Add ((label, canvas, b, click));
		return b;
	}

	static void Level (int level) {
		Make ("floor", "ground", 20, 0, 80, 1).layer = Ground;
		Make ("wall", "ground", -10, 3, 1, 6).layer = Ground;
		Make ("wall", "ground", 50, 3, 1, 6).layer = Ground;
		Make ("obstacle", "obstacle", 24, 0.9f, 1, 0.6f);
		Make ("obstacle", "obstacle", 36, 0.9f, 1, 0.6f);

		// Its bottom is at y 0.5, on the floor's top, but Touch needs strict overlap (2.4 < 2.4
		// fails), so no floor collision is sent.
		var p = Make ("character", "Player", 0, 1.2f, 1, 1.4f);
		p.layer = Player;
		p.AddComponent<Rigidbody2D> ();
		p.AddComponent<Animator> ();
		p.AddComponent<AudioSource> ().clip = Clip ("music");
		var pc = p.AddComponent<playerController> ();
		// At local y -0.7 the check sits at world y 0.5, the floor's top edge, where OverlapCircle
		// finds the floor at any radius.
		pc.groundCheck = Make ("groundCheck", "Untagged", 0, -0.7f, 0, 0, p.transform).transform;
		pc.whatIsGround = 1 << Ground;
		(pc.aud1, pc.aud2, pc.jump, pc.boss) = (Clip ("pickup"), Clip ("hurt"), Clip ("jump"), Clip ("boss"));
		Make ("firePoint", "Untagged", 0.8f, 0.2f, 0, 0, p.transform);
		var w = p.AddComponent<weapon> ();
		(w.laserSpeed, w.aud1, w.aud2) = (20, Clip ("laser"), Clip ("laserAuto"));
		w.laser = Prefab<laser> (Make ("laser", "laser", 0, 0, 0.5f, 0.2f));
		w.laserAuto = Prefab<laser> (Make ("laserAuto", "laser", 0, 0, 0.5f, 0.2f));
		var bar = p.AddComponent<healthBar> ();
		(bar.progressBarEmpty, bar.progressBarFull) = (new Texture2D (1, 1), new Texture2D (1, 1));
		p.AddComponent<pause> ();

		var cam = Make ("camera", "MainCamera", 0, 5);
		cam.AddComponent<Camera> ();
		cam.AddComponent<cameraFollow> ().player = p.transform;

		var e = Make ("enemy", "enemy", 30, 1, 1, 1.2f);
		e.AddComponent<Rigidbody2D> ();
		e.AddComponent<Animator> ();
		var en = e.AddComponent<enemy> ();
		(en.moveSpeed, en.player, en.aud1, en.aud2) = (2, p.transform, Clip ("hit"), Clip ("enemyDeath"));
		en.briefcase = Prefab<briefcase> (Make ("briefcase", "Untagged", 0, 0, 0.4f, 0.4f));
		en.health = Prefab<healthPickup> (Make ("healthUpgrade", "healthUpgrade", 0, 0, 0.6f, 0.4f));
		Make ("enemyFirePoint", "Untagged", 0.8f, 0.2f, 0, 0, e.transform);
		// The Sight layer keeps this 10 by 3 trigger, centred on the enemy, out of contacts with
		// all but the player.
		var sight = Trigger ("sight", "Untagged", 0, 0, 10, 3, e.transform);
		sight.layer = Sight;
		en.detect = sight.AddComponent<enemyDetect> ();
		en.childCol = sight.GetComponent<Collider2D> ();

		Make ("healthUpgrade", "healthUpgrade", 6, 1, 0.6f, 0.4f).AddComponent<healthPickup> ();
		Make ("weaponUpgrade", "weaponUpgrade", 8, 1, 0.6f, 0.4f).AddComponent<weaponPickup> ();
		Trigger ("goo", "Untagged", -6, 1, 2, 1).AddComponent<KillArea> ();
		Make ("pit", "Untagged", 20, -20, 80, 1).AddComponent<fallDeath> ();
		// The exit of level 3 leads to (3 + 1) % 4 = 0, the menu.
		Make ("exit", "Untagged", 44, 1, 1, 2).AddComponent<LevelLoadZone> ().level = (level + 1) % 4;
		Trigger ("conveyor", "Untagged", 14, 1, 4, 1).AddComponent<pushBack> ();
		Trigger ("changeAudio", "changeAudio", 18, 2, 1, 4);
	}

	// a prefab with its script and a body, out of the scene
	static Rigidbody2D Prefab<T> (GameObject g) where T : MonoBehaviour, new() {
		// Out of the scene, the prefab gets no frame calls and no contacts.
		Host.Prefab (g).AddComponent<T> ();
		return g.AddComponent<Rigidbody2D> ();
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	// an object at x, y (in its parent), with a box of w by h when w is above 0
	static GameObject Make (string name, string tag, float x, float y, float w = 0, float h = 0, Transform parent = null) {
		var g = new GameObject (name) { tag = tag };
		if (parent != null)
			g.transform.SetParent (parent);
		// Set after parenting, so x and y are offsets from the parent.
		g.transform.localPosition = new Vector3 (x, y);
		if (w > 0)
			g.AddComponent<Collider2D> ().size = new Vector2 (w, h);
		return g;
	}

	static GameObject Trigger (string name, string tag, float x, float y, float w, float h, Transform parent = null) {
		var g = Make (name, tag, x, y, w, h, parent);
		g.GetComponent<Collider2D> ().isTrigger = true;
		return g;
	}

	// the engine's contacts: boxes that overlap, and the enemy's sight only for the player
	static void Contacts () {
		// Pairs take i before j in scene order, which appends and removals keep, so a pair matches
		// its entry in touching on the next pass.
		var boxes = Host.scene.Select (g => g.GetComponent<Collider2D> ()).Where (c => c != null).ToList ();
		var now = new HashSet<(Collider2D, Collider2D)> ();
		for (int i = 0; i < boxes.Count; i++)
			for (int j = i + 1; j < boxes.Count; j++)
				if (Touch (boxes[i], boxes[j]))
					now.Add ((boxes[i], boxes[j]));
		foreach (var (a, b) in now)
			Send (a, b, touching.Contains ((a, b)) ? "Stay" : "Enter");
		foreach (var (a, b) in touching.Except (now))
			if (a && b)
				Send (a, b, "Exit");
		touching = now;
		// the enemy's animation events
		foreach (var en in Host.scene.Select (g => g.GetComponent<enemy> ()).Where (en => en != null).ToList ()) {
			if (en.GetComponent<Animator> ().GetBool ("shooting"))
				en.gameObject.SendMessage ("shootPlayer");
			if (en.GetComponent<Animator> ().GetBool ("dead"))
				en.gameObject.SendMessage ("Death");
		}
	}

	static bool Touch (Collider2D a, Collider2D b) {
		int la = a.gameObject.layer, lb = b.gameObject.layer;
		// A pair with a sight box counts only if one side is on the Player layer, so sight and
		// floor never touch.
		if ((la == Sight || lb == Sight) && la != Player && lb != Player)
			return false;
		Vector3 d = a.transform.position - b.transform.position;
		// Centres must be nearer than half the summed sizes on both axes; edges that only meet do
		// not count.
		return Math.Abs (d.x) * 2 < a.size.x + b.size.x && Math.Abs (d.y) * 2 < a.size.y + b.size.y;
	}

	static void Send (Collider2D a, Collider2D b, string kind) {
		// If either box is a trigger, both sides get OnTrigger messages with the other collider;
		// otherwise each gets OnCollision messages naming the other object, as a laser does on
		// hitting the enemy.
		if (a.isTrigger || b.isTrigger) {
			a.gameObject.SendMessage ("OnTrigger" + kind + "2D", b);
			b.gameObject.SendMessage ("OnTrigger" + kind + "2D", a);
		} else {
			a.gameObject.SendMessage ("OnCollision" + kind + "2D", new Collision2D { gameObject = b.gameObject });
			b.gameObject.SendMessage ("OnCollision" + kind + "2D", new Collision2D { gameObject = a.gameObject });
		}
	}
}
