/*
 * A one-use ray gun. Pressing Fire1 sets the Animator's Shooting flag for one frame. When UseItem
 * runs, it raycasts forward and turns the player toward the hit. It then draws a RayEffect beam
 * and tells the hit object to Die.
 */
using UnityEngine;
using System.Collections;

public class OneShotGun : MonoBehaviour, IUsable {
	public Transform fireReferencePoint;
	public Animator anim;
	public ThirdPersonMovement controller;
	public LayerMask mask;
	public GameObject rayBlast;
	public float destructivePower = 1000;
	void Update() {
		if(Input.GetButtonDown("Fire1")) {
			// The flag is only raised while it is clear, so a press during the pulse does not
			// start a second one.
			if(!anim.GetBool("Shooting")) {
				//Fire!
				StartCoroutine(ResetFSM());
			}
		}
	}

	void OnGUI() {
		GUI.Box(new Rect(10,10,300,50),"You have one shot in your ray gun!");
	}

	public void UseItem() {
		//Check LoS...!  and then destroy us...
		RaycastHit hit;
		Vector3 shootDirection = transform.forward;
		if(Physics.Raycast(fireReferencePoint.position,shootDirection,out hit,Mathf.Infinity,mask)) {
			Vector3 lookDirection = hit.point - transform.position;
			lookDirection = new Vector3(lookDirection.x,0,lookDirection.z).normalized;
			controller.SetHeading(lookDirection);

			GameObject blast = Instantiate(rayBlast,fireReferencePoint.position,Quaternion.identity) as GameObject;
			blast.GetComponent<RayEffect>().worldPositionStart = fireReferencePoint.position;
			blast.GetComponent<RayEffect>().worldPositionEnd = hit.point;
			hit.collider.gameObject.BroadcastMessage("Die",SendMessageOptions.DontRequireReceiver);

			// Only a hit spends the shot, and only this component is destroyed, not its
			// GameObject.
			Destroy(this);
		}
	}

	IEnumerator ResetFSM() {
		anim.SetBool("Shooting",true);
		yield return 0;
		anim.SetBool("Shooting",false);
	}
}
