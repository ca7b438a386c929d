using UnityEngine;
using System.Collections;

public class GameManager : SingletonBase<GameManager> {
	//This is the singleton game manager, it controls the primary functionality of the game 
	//essentially.  It signifies points, and displays their information.
	bool levelCompleted;
	void OnGUI() {
		if(levelCompleted) {
			GUI.Box(new Rect(Screen.width * 0.5f - 100,Screen.height * 0.5f,200f,50f),"LEVEL COMPLETE");
		}
	}

	void Start() {
		//Keep this thing around with our player...(with all singletons we may need)
		DontDestroyOnLoad(gameObject);
	}
	public static void LevelComplete() {
		// The coroutine is started on the manager instance, so it outlives the scene objects that
		// called it.
		Instance.StartCoroutine(Instance.LevelCompletedMessage());
	}

	public static void RestartLevel() {
		Instance.StartCoroutine(Instance.DelayedRestart());
	}

	public static void DestroyManager() {
		Destroy(Instance.gameObject);
	}

	public IEnumerator LevelCompletedMessage() {
		// A repeated goal trigger during the 3 second message is ignored, so the level advances
		// only once.
		if(!levelCompleted) {
			levelCompleted = true;
			yield return new WaitForSeconds(3);
			levelCompleted = false;
			// Loads the next scene in build order; the last level has to be followed by the end
			// screen in the build list.
			Application.LoadLevel(Application.loadedLevel+1);
		} else {
			yield return 0;
		}
	}

	public IEnumerator DelayedRestart() {
		yield return new WaitForSeconds(3);
		// Reloads the current scene after 3 seconds.
		Application.LoadLevel(Application.loadedLevel);
	}
}
