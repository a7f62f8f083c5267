/*
 * Keeps a floor tile hidden and passable until a player steps into its trigger, then shows it and
 * makes its collider solid. A tile with playerID 0 reacts to either player and counts how many are
 * inside it. An owned tile reacts only to the player with the same ID. The material is picked from
 * playerID once in Start.
 */
using UnityEngine;

public class FloorScript : MonoBehaviour {
	public int playerID;
	private int seeingPlayers;
	private Color trueColor;
	private Color mixedColor;
	private Material material;
	public Material aMaterial;
	public Material bMaterial;
	public Material defaultMaterial;

	// Use this for initialization
	void Start () {
		renderer.enabled = false;
		collider.isTrigger = true;

		if (playerID == 1)
			material = aMaterial;
		else if (playerID == 2)
			material = bMaterial;
		else
			material = defaultMaterial;

		renderer.material = material;
	}
	
	void Update () {
	}

	public int getPlayerID() {
		return playerID;
	}

	public void OnTriggerEnter(Collider col) {
		PlayerMovement pMovement = col.GetComponent<PlayerMovement>();
		if (pMovement != null) {
			int id = pMovement.getPlayerID();
			if (playerID.Equals(0)) {
				renderer.enabled = true;
				collider.isTrigger = false;
				// Only shared tiles count; e.g. two players enter for a count of 2, and after one
				// leaves it is 1, so the tile stays shown.
				seeingPlayers++;
				Debug.Log(seeingPlayers);
			} else if (id.Equals (playerID)) {
				renderer.enabled = true;
				collider.isTrigger = false;
			}

		}
	}

	public void OnTriggerExit(Collider col) {
		PlayerMovement pMovement = col.GetComponent<PlayerMovement>();
		if (pMovement != null) {
			int id = pMovement.getPlayerID();
			if (playerID.Equals(0)) {
				seeingPlayers--;
				Debug.Log(seeingPlayers);
				// Hides again only when the count falls below 1.
				if (seeingPlayers < 1) {
					renderer.enabled = false;
					collider.isTrigger = true;
				}
			} else if (id.Equals (playerID)) {
				renderer.enabled = false;
				collider.isTrigger = true;
			}
		}
	}
}
