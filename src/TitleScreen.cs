/*
 * A title menu drawn with immediate-mode GUI. The logo always shows, and the story flag switches
 * between the main buttons and a story panel. The panel's Back button returns to the main buttons,
 * and Start Game loads scene 1.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour {
	public Texture2D titleLogo;
	bool story;
	bool credits;
	void OnGUI() {
		GUI.DrawTexture(new Rect(Screen.width * 0.5f - 200,Screen.height * 0.1f,400,250),titleLogo);
		if(!story && !credits) {
			if(GUI.Button(new Rect(Screen.width * 0.5f - 100f, Screen.height  * 0.5f,200f,50f),"Start Game")) {
				Application.LoadLevel(1);
			}
			if(GUI.Button(new Rect(Screen.width * 0.5f - 100f, Screen.height  * 0.6f,200f,50f),"Quit Game")) {
				Application.Quit();
			}
			if(GUI.Button(new Rect(Screen.width * 0.5f - 100f, Screen.height  * 0.7f,200f,50f),"Story")) {
				// Setting story hides the main buttons from the next GUI pass and shows the story
				// text instead.
				story = true;
			}
			GUI.Box(new Rect(Screen.width * 0.5f - 200, Screen.height * 0.8f,400,50),"Game by Sam Example");
		}
		if(story) {
			GUI.Label(new Rect(Screen.width * 0.25f,Screen.height * 0.5f,Screen.width * 0.5f, Screen.height * 0.25f),"A year after Brobulon the Terrible has conquered earth, you are one of the last humans left on the now toxic planet.  " +
				"But you're locked up in prison!  Are you a bad enough dude to sneak your way out past the patrolling sentries?");
			if(GUI.Button(new Rect(Screen.width * 0.5f - 100f, Screen.height  * 0.8f,200f,50f),"Back")) {
				story = false;
			}
		}
	}
}
