using UnityEngine;

public class GameTime : MonoBehaviour {
	#region Member Variables
	static bool gamePaused = false;
	#endregion

	#region Member Functions
	public static void PauseGame() {
		gamePaused = true;
	}

	public static void ResumeGame() {
		gamePaused = false;
	}

	public static void ToggleGameExecution() {
		if(gamePaused) {
			ResumeGame();
		} else {
			PauseGame();
		}
	}

	//Provides us with a sort of fake deltaTime (when called)
	public static float deltaTime {
		get {
			if(gamePaused) {
				// While paused, gameplay time is zero, so anything scaled by it stops.
				return 0;
			}
			return Time.deltaTime;
		}
	}

	//Special illusion of time for UI
	public static float UIDeltaTime {
		get {
			// Never paused, so UI keeps animating during a pause.
			return Time.deltaTime;
		}
	}

	public static bool IsPaused() {
		return gamePaused;
	}
	#endregion
}
