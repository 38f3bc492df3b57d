/*
 * Shows the root object's playerController HP as a vertical bar: FixedUpdate maps HP to a fill
 * fraction and recolors a one-pixel background texture, and OnGUI draws the empty texture with the
 * full one clipped from the bottom.
 */
using UnityEngine;

public class healthBar : MonoBehaviour {

	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	
	private playerController player;
	
	private GUIStyle currentStyle;
	
	public Texture2D background;
	
	private float barDisplay;
	
	public Vector2 pos = new Vector2(20, 40);
	public Vector2 size = new Vector2(20, 60);
	
	void Start () {

		player = transform.root.GetComponent<playerController>();
		if(background == null)
		{
			background = new Texture2D(1,1);
		}
		if (currentStyle == null) {
			currentStyle = new GUIStyle();
		}
		currentStyle.normal.background = background;
	}

		void OnGUI()
		{
			GUI.BeginGroup(new Rect(pos.x, pos.y, size.x + 3, size.y + 3));
			
			GUI.Box (new Rect(0,0,size.x, size.y), progressBarEmpty);
			
			// With size.y 60 and barDisplay 0.7, this clip group starts at y 18 and is 42 tall.
			GUI.BeginGroup (new Rect(0, size.y - (size.y * barDisplay), size.x, (size.y * barDisplay)));
			
			
			// Offsetting the full box by the same amount keeps it aligned with the empty one, so
			// only its lower part shows.
			GUI.Box (new Rect(0,-size.y + (size.y * barDisplay),size.x,size.y), progressBarFull, currentStyle);
			
			GUI.EndGroup();
			GUI.EndGroup();
			
		}

	

	
	void FixedUpdate () {
		// HP 1 to 10 gives tenths of fill; only some values recolor, so others keep the last
		// color, and any other HP leaves the bar unchanged.
		if (player.HP == 10){
			barDisplay = 1f;
			background.SetPixel (0, 0, Color.green);
			background.Apply ();
		}
		else if (player.HP == 9){
			barDisplay = 0.9f;	
			
		}
		else if (player.HP == 8){
			barDisplay = 0.8f;	
			
		}
		else if (player.HP == 7){
			barDisplay = 0.7f;		
			background.SetPixel (0, 0, Color.green);
			background.Apply (); 
		}
		else if (player.HP == 6){
			barDisplay = 0.6f;		
			background.SetPixel (0, 0, Color.yellow);
			background.Apply ();
		}
		else if (player.HP == 5){
			barDisplay = 0.5f;		
			
		}
		else if (player.HP == 4){
			barDisplay = 0.4f;		
			
			background.SetPixel (0, 0, Color.yellow);
			background.Apply (); 
		}
		else if (player.HP == 3){
			barDisplay = 0.3f;		
			
			background.SetPixel (0, 0, Color.red);
			background.Apply ();
		}
		else if (player.HP == 2){
			barDisplay = 0.2f;		
			
		}
		else if (player.HP == 1){
			barDisplay = 0.1f;		
			
		}
	}
}
