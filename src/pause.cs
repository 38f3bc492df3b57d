/*
 * Toggles pausing on Escape by setting Time.timeScale between 0 and 1, and while paused draws a
 * label and buttons to unpause, load scene 0 or quit.
 */
using UnityEngine;

public class pause : MonoBehaviour {

		private bool paused = false;
		

		
		// Update is called once per frame
		void Update () 
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				paused = togglePause();			
			}

		
		}
		
		void OnGUI()
		{
			if(paused == true)
			{
				GUI.Label (new Rect(Screen.width/2 - Screen.width / 28, Screen.height/2  - Screen.height/8, Screen.width/2, Screen.height/2), "Game Is Paused");
				if(GUI.Button (new Rect(Screen.width/2 - Screen.width / 16, Screen.height/2 - Screen.height / 16, Screen.width / 8, Screen.height /8), "Click To Unpause"))
				{
					paused = togglePause();
				}
				if(GUI.Button (new Rect(Screen.width/2 - Screen.width / 16, Screen.height/2 - Screen.height / 16 + 140 , Screen.width / 8, Screen.height /8), "Main Menu"))
				{
					// Resetting timeScale first keeps the loaded scene from starting frozen.
					Time.timeScale = 1;
					Application.LoadLevel(0);
				}
				if(GUI.Button (new Rect(Screen.width/2 - Screen.width / 16, Screen.height/2 - Screen.height / 16 + 280, Screen.width / 8, Screen.height /8), "Quit"))
				{
					Application.Quit ();
				}

			}
		}
		public bool togglePause()
		{
			// The state is read from timeScale, not paused, so other code setting timeScale
			// changes what the next toggle does.
			if(Time.timeScale == 0)
			{
				Time.timeScale = 1;
				return false;
			}
			else
			{	
				Time.timeScale = 0;
				return true;
			}
		}
}
