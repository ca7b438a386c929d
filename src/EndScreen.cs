/*
 * Final screen that shows the cursor, removes the persistent GameManager, and offers buttons to
 * load scene 0 or quit.
 */
using UnityEngine;

public class EndScreen : MonoBehaviour {
	void Start() {
		Screen.showCursor = true;
		// GameManager is kept across scene loads, so it is destroyed here before the title scene
		// can be loaded again.
		GameManager.DestroyManager();
	}

	void OnGUI() {
		// The text box spans the middle half of the screen's width.
		GUI.Label(new Rect(Screen.width * 0.25f,Screen.height * 0.2f,Screen.width * 0.5f, Screen.height * 0.4f),"You've escaped the prison of Planet Brobulon (formerly Earth)!  " +
		          "Now the revolution can begin!");
		if(GUI.Button(new Rect(Screen.width * 0.5f - 100f, Screen.height  * 0.7f,200f,50f),"Back to Title")) {
			Application.LoadLevel(0);
		}
		if(GUI.Button(new Rect(Screen.width * 0.5f - 100f, Screen.height  * 0.8f,200f,50f),"Quit")) {
			Application.Quit();
		}
	}
}
