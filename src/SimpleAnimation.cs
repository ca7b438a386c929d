using UnityEngine;

public class SimpleAnimation : MonoBehaviour {
	public Animator anim;
	public ThirdPersonMovement movement;
	// Update is called once per frame
	void Update () {
		// Drives the Animator float "MovementSpeed" from the smoothed speed, which is zero
		// whenever the player has no input.
		anim.SetFloat("MovementSpeed",movement.CurrentMovementSpeed());
	}
}
