/*
 * Moves the object around its wayPoints list in a loop at speed units per second, pausing waitTime
 * seconds at each point. The current velocity is exposed so that PlayerMovement can carry players
 * along with the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovingTileScript : MonoBehaviour {
	public List<Vector3> wayPoints;
	public float speed = 2;
	public float waitTime = 1;
	private int nextWayPoint;
	private int state; // 0 = moving, 1 = waiting
	private float remainingWaitTime;
	private Vector3 speedVector;

	void Start () {
	}
	
	void Update () {
		if (state == 0) {
			// Within 0.05 units counts as arrived; the index wraps to 0 after the last point. An
			// empty list makes the indexer throw.
			if ((wayPoints [nextWayPoint] - transform.position).magnitude < 0.05f) {
				nextWayPoint++;
				if (nextWayPoint >= wayPoints.Count)
					nextWayPoint = 0;
				state = 1;				
				remainingWaitTime = waitTime;
				speedVector = Vector3.zero;
			} else {
				Vector3 direction = wayPoints [nextWayPoint] - transform.position;
				direction.Normalize ();
				speedVector = direction * speed;
				transform.position += speedVector * Time.deltaTime;
				remainingWaitTime = 0;
			}
		} else {
			remainingWaitTime -= Time.deltaTime;
			// Reports zero velocity while waiting, so carried players stop too.
			speedVector = Vector3.zero;
			if (remainingWaitTime <= 0) {
				state = 0;
			}
		}
	}
	
	public Vector3 getSpeedVector() {
		return speedVector;
	}
}
