/*
 * Drives one player from keyboard input: player 1 uses WASD and any other ID uses the arrow keys.
 * Each frame it sets a horizontal velocity from the keys, adds the motion of any moving tile it
 * stands on, and sends a fall below y = -10 to the game state as a death. On collision, "Blubber"
 * enemies and named trigger objects either cost a life through GameStateScript.respawn or are
 * removed as enemies. Which one happens depends on whether their player ID matches this player's.
 * GameStateScript sets the ID and the spawn point right after spawning the player.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {
	private Color playerColor;
	public float playerSpeed = 1.0f;
	private Vector3 speedInfluence = Vector3.zero;
	public int playerID;
	public AudioClip hitSound;
	private Vector3 spawnPoint;
	private Material material;
	public Material aMaterial;
	public Material bMaterial;
	public Material defaultMaterial;
	/// <summary>
	/// True while touching a collider tagged "MovingTile"; influencer then holds that tile.
	/// </summary>
	private bool influencing; 
	private GameObject influencer;
	private GameObject gameState;

	// Use this for initialization
	void Start () {
		gameState = GameObject.Find ("GameStateHolder");
	}
	
	// Update is called once per frame
	void Update () {
		movement ();
		checkDeath ();
	}

	void movement () {
		if (influencing) {
			// The player is carried at 1.1 times the tile's velocity, e.g. a tile moving at 2
			// units per second gives 2.2.
			speedInfluence = influencer.GetComponent<MovingTileScript>().getSpeedVector() * 1.1f;
		} else {
			speedInfluence = Vector3.zero;
		}
		// Horizontal velocity is rebuilt every frame with y kept for gravity, so the player has no
		// sideways momentum.
		rigidbody.velocity = new Vector3(0, this.rigidbody.velocity.y, 0)+speedInfluence;

		// Keys are ignored while falling faster than 0.5 downwards; pressing two keys at once adds
		// both, e.g. W and D give a speed of about 1.41 times playerSpeed.
		if (rigidbody.velocity.y > -0.5) {
			if (playerID == 1) {
				if (Input.GetKey (KeyCode.A)) {
					rigidbody.velocity += new Vector3(-playerSpeed,0,0);
				}
				if (Input.GetKey (KeyCode.D)) {
					rigidbody.velocity += new Vector3(playerSpeed,0,0);
				}
				if (Input.GetKey (KeyCode.W)) {
					rigidbody.velocity += new Vector3(0,0,playerSpeed);
				}
				if (Input.GetKey (KeyCode.S)) {
					rigidbody.velocity += new Vector3(0,0,-playerSpeed);
				}
			} else {
				if (Input.GetKey (KeyCode.LeftArrow)) {
					rigidbody.velocity += new Vector3(-playerSpeed,0,0);
				}
				if (Input.GetKey (KeyCode.RightArrow)) {
					rigidbody.velocity += new Vector3(playerSpeed,0,0);
				}
				if (Input.GetKey (KeyCode.UpArrow)) {
					rigidbody.velocity += new Vector3(0,0,playerSpeed);
				}
				if (Input.GetKey (KeyCode.DownArrow)) {
					rigidbody.velocity += new Vector3(0,0,-playerSpeed);
				}
			}
		}
	}

	void checkDeath() {
		// Respawn costs a life and moves both players back, so each fall below -10 counts once per
		// frame it is detected.
		if (rigidbody.position.y < -10) {
			gameState.GetComponent<GameStateScript>().respawn();
		}
	}

	public void respawn() {
		rigidbody.velocity = Vector3.zero;
		speedInfluence = Vector3.zero;
		// Without an earlier setSpawnPoint call, spawnPoint is Vector3.zero.
		rigidbody.position = spawnPoint;
	}

	void revealAll() {

	}

	public int getPlayerID() {
		return playerID;
	}

	public void setPlayerID(int id) {
		playerID = id;
		// This local hides the field of the same name, so the field stays unset.
		Material material = defaultMaterial;
		if (playerID == 1)
			material = aMaterial;
		else if (playerID == 2)
			material = bMaterial;
		
		// GetComponentInChildren searches this object first, then its children.
		gameObject.GetComponentInChildren<Renderer> ().material = material;
	}

	public Vector3 getSpawnPoint() {
		return spawnPoint;
	}

	public void setSpawnPoint(Vector3 position) {
		spawnPoint = position;
	}
	
	public void OnCollisionEnter(Collision col) {
		if (col.collider.tag.Equals("MovingTile")) {
			influencer = col.collider.gameObject;
			influencing = true;
		} else if (col.collider.name.Equals("Blubber")) {
			Debug.Log ("Bang!");
			// A Blubber needs a MoverRevealScript, and it only collides once it is revealed; the
			// same ID costs a life, while a different ID removes it from the enemy count and
			// destroys it.
			if (playerID == col.collider.GetComponent<MoverRevealScript>().getPlayerID()) {
				GameObject.Find ("GameStateHolder").GetComponent<GameStateScript>().respawn();
			} else {
				GetComponent<AudioSource>().PlayOneShot(hitSound);
				GameObject.Find ("GameStateHolder").GetComponent<GameStateScript>().removeEnemy();
				Destroy(col.collider.gameObject);
			}
		}
	}
	
	public void OnCollisionExit(Collision col) {
		if (col.collider.tag.Equals("MovingTile")) {
			influencer = null;
			influencing = false;
		}
	}
	
	public void OnTriggerEnter(Collider col) {
		if (col.gameObject.name.Equals("ExtraLife")) {
			gameState.GetComponent<GameStateScript>().addLife();
			Destroy(col.gameObject);
		}
		if (col.gameObject.name.Equals("AttachedSplitter")) {
			// Touching another player's splitter costs a life; touching your own splits it, which
			// lowers the enemy count and destroys it.
			if (playerID != col.gameObject.GetComponent<SplitterScript>().getPlayerID()) {
				GameObject.Find ("GameStateHolder").GetComponent<GameStateScript>().respawn();
			} else {
				col.gameObject.GetComponent<SplitterScript>().split();
				GetComponent<AudioSource>().PlayOneShot(hitSound);
			}
		}
		if (col.gameObject.name.Equals("MovingSplitter")) {
			if (playerID != col.gameObject.GetComponent<SplitterScript>().getPlayerID()) {
				GameObject.Find ("GameStateHolder").GetComponent<GameStateScript>().respawn();
			} else {
				col.gameObject.GetComponent<SplitterScript>().split();
			}
		}
		// Any trigger contact with the boss costs a life.
		if (col.gameObject.name.Equals("Boss")) {
			GameObject.Find ("GameStateHolder").GetComponent<GameStateScript>().respawn();
		}
	}
}
