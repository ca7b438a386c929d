using UnityEngine;
using System.Collections;

public class ThirdPersonMovement : MonoBehaviour {
	#region Member Variables
	public float movementSpeed = 5.0f;
	public float jumpingPower = 10.0f;
	/// <summary>
	/// Read from the project's physics settings when the script starts, so it is negative under
	/// the usual gravity.
	/// </summary>
	public float gravity;
	public LayerMask environmentLayers;
	private Vector3 inputDirection = Vector3.zero;
	private Transform movementReferencePoint;
	private CharacterController controller;
	private Vector3 movementVector = Vector3.zero;
	private float targetSpeed;
	private float verticalVelocity;
	private float stepDistance;
	private bool grounded;
	private float minimalFalling = 0.01f; //set low, but just enough so we're at our max scaling point (for stepping!)
	
	// Use this for initialization
	void Start () {
		gravity = Physics.gravity.y;
		movementReferencePoint = Camera.main.transform;
		controller = GetComponent<CharacterController>();
		// With a zero center, the origin is at mid-height, so the probe has to reach half the
		// height plus the step offset.
		if(controller.center == Vector3.zero) {
			//if the character controller has a 0 offset, we need to readjust what we base our stepping off of, here we're just taking the max
			stepDistance = controller.height * 0.5f + controller.stepOffset;
		} else {
			//it's values here are already super low, so we're only going to test for its stepping
			stepDistance = controller.stepOffset;
		}
	}
	
	#region Update Functions
	// Update is called once per frame
	void Update () {
	
		//Setup our movement axes, inputs are locked to our reference point, which are characters are either wholly or partially attached to (like many characters are!)
		Vector3 cameraForward = movementReferencePoint.forward;
		// The camera forward is flattened, so looking up or down does not change the ground speed.
		cameraForward = new Vector3(cameraForward.x,0,cameraForward.z).normalized;
			
		// Right-hand axis perpendicular to the flattened forward, from a 90 degree turn about Y.
		Vector3 cameraRight = new Vector3(cameraForward.z,0,-cameraForward.x).normalized;
		
		grounded = IsGrounded();
		if(grounded) {
			// Vertical speed resets on the ground before gravity is added, so a grounded frame
			// still carries a small downward push that keeps the controller in contact.
			verticalVelocity = 0;
			if(Input.GetButtonDown("Jump")) {
				Jump();
			}
		}
		ApplyGravity();
		
		inputDirection = Input.GetAxis("Horizontal") * cameraRight + Input.GetAxis("Vertical") * cameraForward;
		
		//Cap our movement magnitude to 1
		Vector3 direction = inputDirection.normalized;
		// Caps the magnitude, so a diagonal of (1,1) with length about 1.41 moves at the same
		// speed as a single axis.
		float magnitude = Mathf.Min(inputDirection.magnitude,1);

		//Use a lerp since if it goes to quick, we don't get our smooth acceleration curve
		if(magnitude > 0) {
			// Speeds up smoothly toward the target but stops at once when input is released.
			targetSpeed = Mathf.Lerp(targetSpeed,magnitude * movementSpeed,GameTime.deltaTime);
		} else {
			targetSpeed = 0;
		}
		movementVector = direction * targetSpeed;
		
		//Move us...!
		controller.Move(((movementVector + new Vector3(0,verticalVelocity,0)) * GameTime.deltaTime));

		//Adjust our looking direction based upon our movement...
		if(movementVector != Vector3.zero) {
			// The heading follows movement only when there is motion, because LookRotation of a
			// zero vector is undefined.
			SetHeading(direction);
		}
		
	} 	
	
	private void ApplyGravity() {
		verticalVelocity += gravity * GameTime.deltaTime;
	}
	#endregion
	
	#region Movement Functions
	private void Jump() {
		// For example, a jumpingPower of 10 gives 2 * sqrt(10), about 6.32.
		verticalVelocity = 2 * Mathf.Sqrt(jumpingPower); //The equation for calculating the force of a jump
	}

	//Tests if we're grounded, allowing us to affect the grounding test to allow us to step down by a skin width
	private bool IsGrounded() {
		RaycastHit hit;
		// While falling no more than minimalFalling a frame, snaps down onto ground within twice
		// stepDistance of the feet, so walking down steps is not treated as airborne.
		if(!controller.isGrounded && verticalVelocity * GameTime.deltaTime >= -minimalFalling && verticalVelocity <= 0 && Physics.Raycast(transform.position + Vector3.up*0.1f,-Vector3.up,out hit,stepDistance * 2,environmentLayers)) { 
			//Essentially, we're here if we're not grounded, our controller said that 
			//we're not, but was within falling range (thus wasn't airborne), and the 
			//below step down test was true.  This means that the player was essentially 
			//doing the "step down step up" that would cause them to perceivably be in 
			//both grounded/airborne states.  This patch fixes this problem by saying 
			//that while they're falling, if the raycast is true (meaning there's ground 
			//you should have stepped down to), then you should actually use our found
			//point to set you to.  This sets you to the same height, but prevents you 
			//from thinking you're airborne or grounded...
			controller.Move(new Vector3(0,-hit.distance,0));
			return true;
		}
		return controller.isGrounded; 
	}
	
	public float CurrentMovementSpeed() {
		return targetSpeed;
	}

	public void SetHeading(Vector3 lookDirection) {
		transform.rotation = Quaternion.LookRotation(lookDirection.normalized);
	}

	#endregion
	#endregion

	public IEnumerator Death() {
		Debug.Log("AMG I DIED");
		yield return 0;
	}
}
