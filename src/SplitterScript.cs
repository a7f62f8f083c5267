/*
 * Controls one splitter enemy, drawn only as particles. They appear when the owning player is
 * within 1.5 units, always when alwaysVisible is set, or for either player when playerID is
 * neither 1 nor 2. PlayerMovement calls split when the owning player touches it, which lowers the
 * game's enemy count and destroys the splitter. BossScript counts these components under itself to
 * decide when it dies, and sets playerID on the splitters it releases.
 */
using UnityEngine;

public class SplitterScript : MonoBehaviour {
	public int playerID;
	public GameObject spawn;
	private GameObject playerA;
	private GameObject playerB;
	public bool alwaysVisible;

	// Use this for initialization
	void Start () {
		playerA = GameObject.Find ("PlayerA");
		playerB = GameObject.Find ("PlayerB");
		// Start and Update use particleSystem without a check, so the object needs a particle
		// system.
		particleSystem.renderer.enabled = false;
		particleSystem.startColor = new Color(particleSystem.startColor.r, particleSystem.startColor.g, particleSystem.startColor.b, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		// When alwaysVisible is true, short-circuit || skips the distance checks entirely.
		bool reveal = alwaysVisible;
		if (playerID == 1) {
			reveal = reveal || checkAReveal();
		} else if (playerID == 2) {
			reveal = reveal || checkBReveal();
		} else {
			reveal = reveal || checkAReveal() || checkBReveal();
		}
		
		if (reveal) {
			particleSystem.renderer.enabled = true;
			particleSystem.startColor = new Color(particleSystem.startColor.r, 
			                                      particleSystem.startColor.g, 
			                                      particleSystem.startColor.b, 
			                                      255f);
		} else {
			particleSystem.renderer.enabled = false;
			particleSystem.startColor = new Color(particleSystem.startColor.r, 
			                                      particleSystem.startColor.g, 
			                                      particleSystem.startColor.b, 
			                                      0f);
		}
	}
	
	bool checkAReveal() {
		if (playerA == null) 
			playerA = GameObject.Find("PlayerA");
		return (playerA != null) && (Vector3.Distance(playerA.transform.position,transform.position) < 1.5);
	}
	
	bool checkBReveal() {
		if (playerB == null)
			playerB = GameObject.Find("PlayerB");
		return (playerB != null) && (Vector3.Distance(playerB.transform.position,transform.position) < 1.5);
	}

	public void split() {
		// Called once per contact by PlayerMovement; Destroy completes at the end of the frame, so
		// a parent boss still counts this splitter until then.
		GameObject.Find ("GameStateHolder").GetComponent<GameStateScript>().removeEnemy();
		Destroy(gameObject);
	}

	public int getPlayerID() {
		return playerID;
	}
}
