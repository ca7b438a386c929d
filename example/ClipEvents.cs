using UnityEngine;

/// <summary>
/// Plays the part of the Player's animation clips, whose events call methods by name: the shot clip
/// sends UseItem once when "Shooting" turns on, and the walk clip sends FootStep every half second
/// while "MovementSpeed" is above zero.
/// </summary>
public class ClipEvents : MonoBehaviour {
	public Animator anim;
	bool shooting;
	double walked;

	void LateUpdate() {
		if(anim.GetBool("Shooting") && !shooting) {
			gameObject.BroadcastMessage("UseItem",SendMessageOptions.DontRequireReceiver);
		}
		shooting = anim.GetBool("Shooting");
		walked = anim.GetFloat("MovementSpeed") > 0 ? walked + Time.deltaTime : 0;
		if(walked >= 0.5) {
			walked -= 0.5;
			gameObject.BroadcastMessage("FootStep",SendMessageOptions.DontRequireReceiver);
		}
	}
}
