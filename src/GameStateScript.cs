/*
 * Holds the game's shared state: it spawns both players, tracks lives and the enemy count, draws
 * the HUD and the end screens, and handles every death. Other scripts find it through
 * "GameStateHolder" and call addEnemy, removeEnemy, respawn and addLife on it. The boss level is
 * the one whose GoalPrefab's nextLevel is "Victory". There, reaching zero enemies sets youwin, and
 * OnGUI then shows the win screen and calls youWin. Players are named "PlayerA" and "PlayerB" so
 * that other scripts can find them, and those scripts look them up again while the lookups return
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStateScript : MonoBehaviour {
	public int lives = 5;
	public AudioClip spawnSound;
	public GUISkin customGUIskin;
	public Vector3 spawnPointA;
	public Vector3 spawnPointB;
	public int maxLives;
	/// <summary>
	/// Reset to their first waypoint on every respawn; destroyed entries test as null and are
	/// skipped, and each live entry needs a rigidbody and a MovingTileScript.
	/// </summary>
	public List<GameObject> blubbers;
	
	public GameObject playerPrefab;
	public AudioSource backgroundMusic;
	public AudioSource gameOverMusic;
	public AudioSource bossMusic;
	private GameObject playerA;
	private GameObject playerB;
	/// <summary>
	/// Raised and lowered by BossScript, PlayerMovement and SplitterScript; youwin compares it with
	/// zero.
	/// </summary>
	private int enemies;
	private bool youwin;
	/// <summary>
	/// Latches after the first youWin call so its effects run only once, even though OnGUI keeps
	/// calling it.
	/// </summary>
	private bool victory;

	/* --- UI variables --- */
	/* Livebar */
	float livebarScale = 0.6f;
	/// <summary>
	/// Base pixel sizes; Start multiplies each by its scale once, e.g. 483 * 0.6 = 289.8 by 54 *
	/// 0.6 = 32.4 for the live bar.
	/// </summary>
	float livebarWidthScaled = 483f;
	float livebarHeightScaled = 54f;
	/* Livepoints */
	float livePointScale = 0.35f;
	float livePointWidthScaled = 64f;
	float livePointHeightScaled = 64f;
	/* GameOverScreen*/
	float gameOverScale = 0.4f;
	float gameOverWidth = 1163f;
	float gameOverHeight = 512f;
	/* Back button */
	float buttonScale = 0.5f;
	float buttonWidthScaled = 256f;
	float buttonHeightScaled = 64f;
	/* --- end of UI variables --- */

	// Use this for initialization
	void Start () {
		youwin = false;
		victory = false;
		enemies = 0;
		// GameObject.Find returns null when no object has this name, so this line throws unless
		// GoalPrefab is in the scene.
		if(GameObject.Find("GoalPrefab").GetComponent<GoalScript>().nextLevel.Equals("Victory")) {	// Only activate on boss level
			backgroundMusic.Stop();
			bossMusic.Play();
		}
		playerA = (GameObject) Instantiate (playerPrefab, spawnPointA, Quaternion.identity);
		playerB = (GameObject) Instantiate (playerPrefab, spawnPointB, Quaternion.identity);
		playerA.name = "PlayerA";
		playerB.name = "PlayerB";
		playerA.GetComponent<PlayerMovement>().setSpawnPoint(spawnPointA);
		playerB.GetComponent<PlayerMovement>().setSpawnPoint(spawnPointB);
		// setPlayerID also picks each player's material, so both set calls must follow
		// Instantiate.
		playerA.GetComponent<PlayerMovement>().setPlayerID(1);
		playerB.GetComponent<PlayerMovement>().setPlayerID(2);

		/* GUI */
		livebarWidthScaled *= livebarScale;
		livebarHeightScaled *= livebarScale;
		livePointWidthScaled *= livePointScale;
		livePointHeightScaled *= livePointScale;
		gameOverWidth *= gameOverScale;
		gameOverHeight *= gameOverScale;
		buttonWidthScaled *= buttonScale;
		buttonHeightScaled *= buttonScale;
	}
	
	// Update is called once per frame
	void Update () {
		// Recomputed every frame; on any level whose goal leads elsewhere it stays false whatever
		// the enemy count.
		youwin = GameObject.Find("GoalPrefab").GetComponent<GoalScript>().nextLevel.Equals("Victory") && enemies == 0;
	}

	public void OnGUI() {
		GUI.skin = customGUIskin;
		if (lives > 0) {
			if (youwin) {
				/* Game over screen */
				GUI.Label(new Rect((Camera.main.pixelWidth-gameOverWidth)/2f, (Camera.main.pixelHeight-gameOverHeight)/2f, gameOverWidth, gameOverHeight), 
				          string.Empty, 
				          GUI.skin.FindStyle("YouWin"));
				// Called every GUI pass while winning; the victory flag keeps its effects to a
				// single run.
				youWin();
			} else {
				/* Game UI */
				GUILayout.Label("Enemies: " + enemies.ToString());
				// Top middle livebar
				float originx = (Camera.main.pixelWidth-livebarWidthScaled)/2f;
				GUI.Label(new Rect(originx, 0f, livebarWidthScaled, livebarHeightScaled), 
				          string.Empty, 
				          GUI.skin.FindStyle("Livebar"));
				float pointOffset = 0f;
				// Number of lives;
				for (int i = 0; i < lives; i++) {
					// Each icon starts 100 pixels into the bar and advances 10 + 22.4 = 32.4
					// pixels, vertically centred at (32.4 - 22.4) / 2 = 5.
					GUI.Label(new Rect(originx+100f+pointOffset, (livebarHeightScaled-livePointHeightScaled)/2f, livePointWidthScaled, livePointHeightScaled), 
					          string.Empty, 
					          GUI.skin.FindStyle("LiveFull"));
					pointOffset += 10f+livePointWidthScaled;
				}
				// Number of loss
				for (int i = lives; i < 5; i++) {
					GUI.Label(new Rect(originx+100f+pointOffset, (livebarHeightScaled-livePointHeightScaled)/2f, livePointWidthScaled, livePointHeightScaled), 
					          string.Empty, 
					          GUI.skin.FindStyle("LiveEmpty"));
					pointOffset += 10f+livePointWidthScaled;
				}
			}
		} else {
			/* Game over screen */
			GUI.Label(new Rect((Camera.main.pixelWidth-gameOverWidth)/2f, (Camera.main.pixelHeight-gameOverHeight)/2f, gameOverWidth, gameOverHeight), 
			          string.Empty, 
			          GUI.skin.FindStyle("GameOver"));
		}
		// Drawn in every state, 5 pixels in from the bottom-right corner, 128 - 10 = 118 wide by
		// 32 high after scaling.
		if (GUI.Button(new Rect(Camera.main.pixelWidth-buttonWidthScaled-5f, Camera.main.pixelHeight-buttonHeightScaled-5f, buttonWidthScaled-10f, buttonHeightScaled),
					   string.Empty,
					   GUI.skin.FindStyle("BackButton"))) {
			Application.LoadLevel("TeamTwoSee");
		}
	}

	/// <summary>
	/// Called on every player death; it costs a life first, then resets the blubbers, and either
	/// returns both players to their spawn points or ends the game when lives reach zero.
	/// </summary>
	public void respawn () {
		backgroundMusic.PlayOneShot(spawnSound);
		reduceHealth();
		Debug.Log ("Lives left: " + lives);
		foreach (GameObject blubber in blubbers) {
			if (blubber != null) {
				blubber.rigidbody.velocity = Vector3.zero;
				blubber.transform.position = blubber.GetComponent<MovingTileScript>().wayPoints[0];
			}
		}
		if (lives > 0) {
			playerA.GetComponent<PlayerMovement> ().respawn ();
			playerB.GetComponent<PlayerMovement> ().respawn ();
		} else {
			gameOver();
		}
	}

	void gameOver() {
		Destroy(playerA);
		Destroy(playerB);
		backgroundMusic.Stop();
		bossMusic.Stop();
		gameOverMusic.Play();
		Debug.Log("GAME OVER!");
	}

	void youWin() {
		if (!victory) {
			victory = true;
			Destroy(playerA);
			Destroy(playerB);
			backgroundMusic.Stop();
			bossMusic.Stop();
			gameOverMusic.Play();
			Debug.Log("YOU WIN!");
		}
	}

	void reduceHealth() {
		lives--;
	}

	public void addLife() {
		lives ++;
		// Capped at maxLives; e.g. lives 5 and maxLives 5 stays 5 after the increment.
		lives = Mathf.Min (lives, maxLives);
	}

	public void addEnemy() {
		enemies ++;
	}

	public void removeEnemy() {
		enemies --;
	}
}
