/*
 * A trigger that completes the level when a Player-tagged collider enters.
 */
using UnityEngine;

public class Goal : MonoBehaviour {
	void OnTriggerEnter(Collider col) {
		if(col.tag == "Player") {
			GameManager.LevelComplete();
		}
	}
}
