/*
 * An orbit camera. Each LateUpdate finds a subject by tag if none is set. It then either orbits
 * the subject under mouse input or, after ActivateDeathFocus, circles it slowly on its own. Both
 * paths aim at a point cameraHeight above the subject, pulled halfway toward any secondary
 * subject. The camera is placed cameraDistance back from that point along the chosen rotation,
 * then pulled in to the first obstacle on lineOfSightLayers.
 */
using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour {
	#region Member Variables
	public float cameraDistance = 8.0f;
	public float cameraHeight = 1.2f;
	public float cameraSensitivity = 180;
	public string subjectTag = "CameraSubject";
	public Transform subject;
	protected Transform secondarySubject;
	public LayerMask lineOfSightLayers;
	protected Vector3 lerpingPosition;
	protected bool deathFocus;
	#endregion

	#region Member Functions
	// Use this for initialization
	private void Start () {
		Screen.showCursor = false;
	}
	
	private void LateUpdate () {
		if(subject == null) {
			GameObject newSubject = GameObject.FindWithTag(subjectTag);
			if(newSubject != null) {
				subject = newSubject.transform;
			}
		}

		if(deathFocus && subject != null) {
			DeathCircleMode();
		} else {
			SetPositioning();
		}

	}

	private void SetPositioning() {
		if(subject == null) {
			return;
		}

		Debug.Log("WE HAVE A SUBJECT");

		Vector3 globalFocus = subject.position + Vector3.up * cameraHeight;
		if(secondarySubject != null) {
			globalFocus = Vector3.Lerp(globalFocus,secondarySubject.position,0.5f);
		}

		float xAngle = transform.eulerAngles.x;
		float yAngle = transform.eulerAngles.y;
		yAngle += (cameraSensitivity * Time.deltaTime * Input.GetAxis("Mouse X"));
		xAngle -= (cameraSensitivity * Time.deltaTime * Input.GetAxis("Mouse Y"));
		// The pitch stays short of straight up or down, so the camera never flips over the subject.
		xAngle = Mathf.Clamp(xAngle > 180 ? xAngle - 360 : xAngle,-89,89);
		Quaternion rotation = Quaternion.Euler(xAngle,yAngle,0);

		SetOrientation(rotation);

		transform.LookAt(globalFocus);
	}

	private void SetOrientation(Quaternion rot) {
		Vector3 globalFocus = subject.position + Vector3.up * cameraHeight;
		if(secondarySubject != null) {
			globalFocus = Vector3.Lerp(globalFocus,secondarySubject.position,0.5f);
		}
		// Facing world forward with distance 8, for example, this puts the camera 8 units behind
		// the focus on z.
		Vector3 newViewPosition = globalFocus - rot * Vector3.forward * cameraDistance;
		newViewPosition = AdjustLoS(newViewPosition,globalFocus);
		transform.position = newViewPosition;
	}

	private Vector3 AdjustLoS(Vector3 viewPosition, Vector3 pivotPoint) {
		RaycastHit hit;
		// The cast runs from the focus outward, so the camera stops in front of the nearest
		// blocker instead of behind a wall.
		if(Physics.Linecast(pivotPoint,viewPosition,out hit,lineOfSightLayers)) {
			return hit.point;
		}
		return viewPosition;
	}

	//Secondary subject is the player standing on top of us
	public void SetSecondarySubject(Transform secondarySubject) {
		this.secondarySubject = secondarySubject;
	}

	public void ActivateDeathFocus() {
		deathFocus = true;
	}

	private void DeathCircleMode() {
		Vector3 globalFocus = subject.position + Vector3.up * cameraHeight;
		if(secondarySubject != null) {
			globalFocus = Vector3.Lerp(globalFocus,secondarySubject.position,0.5f);
		}

		// Pitch eases toward 20 degrees. Yaw drifts by sensitivity times 0.02 per second, which is
		// 3.6 degrees a second at the default 180.
		float xAngle = Mathf.LerpAngle(transform.eulerAngles.x,20,Time.deltaTime);
		float yAngle = transform.eulerAngles.y;
		yAngle += (cameraSensitivity * Time.deltaTime * 0.02f);
		Quaternion rotation = Quaternion.Euler(xAngle,yAngle,0);

		SetOrientation(rotation);

		transform.LookAt(globalFocus);
	}
	#endregion
}
