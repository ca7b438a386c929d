/*
 * Plays footstepSound once on this object's audio source whenever FootStep runs.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour {
	public AudioClip footstepSound;
	private void FootStep() {
		audio.PlayOneShot(footstepSound);
	}
}
