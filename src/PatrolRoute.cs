/*
 * Drives a NavMeshAgent through patrolPoints. Update stops or resumes the agent with GameTime's
 * pause state. On reaching a point, Update starts a coroutine that waits that point's hang time in
 * pausable game time. The coroutine then picks the next index, either looping or reversing at the
 * ends.
 */
using UnityEngine;
using System.Collections;

public class PatrolRoute : MonoBehaviour {

	public bool loopPath;
	public Vector3[] patrolPoints;
	public float[] patrolHangTimes;
	private int currentPoint;
	private bool arrivedAtDestination;
	void Start() {
		if(agent == null) {
			agent = GetComponent<NavMeshAgent>();
		}
		if(patrolPoints.Length > 0) {
			agent.SetDestination(patrolPoints[currentPoint]);
		}
	}

	private void Update() {
		if(GameTime.IsPaused()) {
			agent.Stop();
		} else {
			agent.Resume();
		}

		// arrivedAtDestination stays set until the coroutine picks a new destination, so each
		// arrival starts only one coroutine.
		if(!arrivedAtDestination && patrolPoints.Length > 0 && agent.remainingDistance <= agent.stoppingDistance) {
			arrivedAtDestination = true;
			StartCoroutine(WaitAtPatrolPointThenAdvance());
		}
	}

	private int traversalDirection = 1;
	private IEnumerator WaitAtPatrolPointThenAdvance() {
		float counter = 0;
		// patrolHangTimes needs an entry for every index in patrolPoints.
		while (counter < patrolHangTimes[currentPoint]){
			counter += GameTime.deltaTime;
			yield return 0;
		}
		currentPoint += traversalDirection;
		if(currentPoint >= patrolPoints.Length) {
			if(loopPath) {
				currentPoint = 0;
			} else {
				traversalDirection *= -1;
				// With four points going forward, index 4 flips the direction to -1 and becomes 4
				// - 2 = 2. The route turns back without repeating the endpoint.
				currentPoint += traversalDirection * 2;
			}
		} else if(currentPoint < 0) { //in the case that we're traversing the path backwards
			traversalDirection *= -1;
			currentPoint += traversalDirection * 2;
		}
		// A single point stays put.
		currentPoint = Mathf.Clamp(currentPoint,0,patrolPoints.Length-1);
		agent.SetDestination(patrolPoints[currentPoint]);
		arrivedAtDestination = false;
	}
	public NavMeshAgent agent;

	void OnDrawGizmos() {
		if(patrolPoints != null && patrolPoints.Length > 0) {
			Gizmos.color = Color.red;
			for(int x = 0; x < patrolPoints.Length; x++) {
				if(x < patrolPoints.Length-1)
					Gizmos.DrawLine(patrolPoints[x],patrolPoints[x+1]);
			}
		}
	}
}
