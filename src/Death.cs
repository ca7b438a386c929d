/*
 * Die waits 0.2 seconds, spawns deathEffect here, restarts the level for a Player-tagged parent,
 * then destroys parent.
 */
using UnityEngine;
using System.Collections;

public class Death : MonoBehaviour {
	public GameObject parent;
	public GameObject deathEffect;
	public IEnumerator Die() {
		yield return new WaitForSeconds(0.2f);
		Instantiate(deathEffect,transform.position,Quaternion.identity);
		if(parent.tag == "Player") {
			GameManager.RestartLevel();
		}
		Destroy(parent);
	}
}
