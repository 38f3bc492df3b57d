/*
 * Switches between main, quit and level-select canvases by enabling one and disabling the others
 * from button handlers; the level handlers load scenes by build index and the exit handler quits
 * the application.
 */
using UnityEngine;
using UnityEngine.UI;
public class menuScript : MonoBehaviour {
	

	public Canvas mainMenu;
	public Canvas quitMenu;
	public Canvas levelMenu;
	public Button startBtn;
	public Button exitBtn;

	// Use this for initialization
	void Start () {
		// GetComponent is called on each assigned reference, so every field must be set in the
		// Inspector before Start runs.
		mainMenu = mainMenu.GetComponent<Canvas> ();
		quitMenu = quitMenu.GetComponent<Canvas> ();
		levelMenu= levelMenu.GetComponent<Canvas>();
		startBtn = startBtn.GetComponent<Button> ();
		exitBtn = exitBtn.GetComponent<Button> ();
		
		quitMenu.enabled = false;
		mainMenu.enabled = true;
		levelMenu.enabled = false;

	}
	

	public void ExitPress()
	{
		mainMenu.enabled = false;
		quitMenu.enabled = true;
		// The main buttons are disabled while the quit prompt is shown.
		startBtn.enabled = false;
		exitBtn.enabled = false;
	}

	public void PlayPress()
	{
		mainMenu.enabled = false;
		levelMenu.enabled = true;
		startBtn.enabled = false;
		exitBtn.enabled = false;
		
	}

	public void NoPress()
	{
		mainMenu.enabled = true;
		quitMenu.enabled = false;
		startBtn.enabled = true;
		exitBtn.enabled = true;
	}

	public void BackPress()
	{
		mainMenu.enabled = true;
		quitMenu.enabled = false;
		levelMenu.enabled = false;
		startBtn.enabled = true;
		exitBtn.enabled = true;
	}


	public void StartLevel1()
	{
				Application.LoadLevel (1);
	}

	public void StartLevel2()
	{
		Application.LoadLevel (2);
	}

	public void StartLevel3()
	{
		Application.LoadLevel (3);
	}

	public void ExitGame()
	{
			Application.Quit ();
	}

}
