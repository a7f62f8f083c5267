/*
 * Acts as a boss enemy made of SplitterScript children and watches each frame for the last of them
 * to be gone. When none remain, it releases six moving splitters that alternate between the two
 * players. Each one gets a four-point path around the boss's position and is registered with the
 * game state before the boss removes itself. It reaches the game state through the object named
 * "GameStateHolder", so that object must exist when Start runs.
 */
using UnityEngine;

public class BossScript : MonoBehaviour {
	public GameObject splitter;

	void Start () {
		// Adds five to the game state's enemy count in total; die later removes one and adds one
		// per released splitter.
		GameObject.Find("GameStateHolder").GetComponent<GameStateScript>().addEnemy();
		GameObject.Find("GameStateHolder").GetComponent<GameStateScript>().addEnemy();
		GameObject.Find("GameStateHolder").GetComponent<GameStateScript>().addEnemy();
		GameObject.Find("GameStateHolder").GetComponent<GameStateScript>().addEnemy();
		GameObject.Find("GameStateHolder").GetComponent<GameStateScript>().addEnemy();
	}
	
	void Update () {
		if (checkDeath()) {
			die ();
		}
	}

	bool checkDeath() {
		// GetComponentsInChildren also searches the boss itself; the count falls as
		// SplitterScript.split destroys children, and since Destroy completes at the end of the
		// frame, death is seen on the following Update.
		return (this.GetComponentsInChildren<SplitterScript>().Length <= 0);
	}

	void die() {
		for (int i = 0; i < 6; i++) {
			GameObject newSplitter = (GameObject)Instantiate(splitter, transform.position, Quaternion.identity);
			newSplitter.transform.position = new Vector3(newSplitter.transform.position.x, -0.24f, newSplitter.transform.position.z);
			// The first waypoint is the boss's own spot; the second lies 2 units away in the
			// horizontal plane because y is zeroed, while the third and fourth keep a random
			// vertical part.
			newSplitter.GetComponent<MovingTileScript>().wayPoints.Add(this.transform.position);
			Vector3 direction = Random.insideUnitSphere;
			direction.y = 0;
			direction.Normalize();
			newSplitter.GetComponent<MovingTileScript>().wayPoints.Add(this.transform.position + direction * 2.0f);
			direction = Random.insideUnitSphere;
			direction.Normalize();
			newSplitter.GetComponent<MovingTileScript>().wayPoints.Add(this.transform.position + direction * 2.0f);
			direction = Random.insideUnitSphere;
			direction.Normalize();
			newSplitter.GetComponent<MovingTileScript>().wayPoints.Add(this.transform.position + direction * 2.0f);

			// Even indices go to player 1 and odd ones to player 2, so the six splitters split
			// three and three.
			if (i%2 == 0) {
				newSplitter.GetComponent<SplitterScript>().playerID = 1;
				newSplitter.particleSystem.startColor = new Color(0f,255f,0f);
			} else {
				newSplitter.GetComponent<SplitterScript>().playerID = 2;
				newSplitter.particleSystem.startColor = new Color(0f,0f,255f);
			}

			// PlayerMovement.OnTriggerEnter recognises this exact name to decide between splitting
			// and respawning.
			newSplitter.name = "MovingSplitter";
			
			GameObject.Find("GameStateHolder").GetComponent<GameStateScript>().addEnemy();
		}

		GameObject.Find("GameStateHolder").GetComponent<GameStateScript>().removeEnemy();
		Destroy(gameObject);
	}
}
