/*
 * Caches the sibling MoverRevealScript's player ID once at start, for getPlayerID.
 */
using UnityEngine;

public class EnemyBehaviourScript : MonoBehaviour {
	private int playerID;

	void Start () {
		playerID = this.GetComponent<MoverRevealScript>().getPlayerID();
	}

	void Update () {
	
	}

	public int getPlayerID() {
		return playerID;
	}
}
