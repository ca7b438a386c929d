/*
 * Moves the object from start to end over 11 frames, a tenth of the way each frame.
 */
using UnityEngine;
using System.Collections;

public class RayEffect : MonoBehaviour {
	public Vector3 worldPositionStart;
	public Vector3 worldPositionEnd;
	IEnumerator Start() {
		for(int x = 0; x < 11; x++) {
			transform.position = Vector3.Lerp(worldPositionStart,worldPositionEnd,x * 0.1f);
			yield return 0;
		}

	}
}
