using UnityEngine;

public class LineOfSightCapture : MonoBehaviour {
	//Be sure to orient your object with the correct forward
	public NavMeshAgent agent;
	public Transform lineOfSightPoint;
	public GameObject rayBeam;
	public LayerMask mask;
	private bool captured;
	void OnTriggerStay(Collider col) {
		// Only colliders tagged "ShotPoint" are tested, and only inside this trigger, until one is
		// captured.
		if(!captured && col.tag == "ShotPoint") {
			Debug.Log("The collider: " + col.name + " was discovered...!");
			// A clear line from lineOfSightPoint to the target, with nothing on mask in between,
			// counts as being seen; the check repeats every physics step while the target stays in
			// the trigger unseen.
			if(!Physics.Linecast(lineOfSightPoint.position,col.transform.position,mask)) {
				captured = true;
				// Spawns the beam visual, which travels from this sentry's eye to the target.
				GameObject beam = Instantiate(rayBeam,lineOfSightPoint.position,Quaternion.identity) as GameObject;
				beam.GetComponent<RayEffect>().worldPositionStart = lineOfSightPoint.position;
				beam.GetComponent<RayEffect>().worldPositionEnd = col.transform.position;

				//Tell this person to die, since it hit us
				col.gameObject.BroadcastMessage("Die",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
