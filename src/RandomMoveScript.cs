/*
 * Moves the object between wayPoints, waiting waitTime seconds at each one, and draws the next
 * point at random instead of in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomMoveScript : MonoBehaviour {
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
			if ((wayPoints [nextWayPoint] - transform.position).magnitude < 0.05f) {
				// The integer Random.Range excludes its upper bound, e.g. a count of 3 gives 0, 1
				// or 2; the same point can be drawn again, which starts another wait in place.
				nextWayPoint  = Random.Range (0,wayPoints.Count);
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
			speedVector = Vector3.zero;
			if (remainingWaitTime <= 0) {
				state = 0;
			}
		}
	}
}
