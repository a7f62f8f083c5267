/*
 * Hides a moving object until its owning player comes within 1.5 units, then shows its renderer
 * and particles and makes its collider solid. A playerID of 1 listens only to PlayerA, 2 only to
 * PlayerB, and any other value to either. The player references are looked up again whenever they
 * test as null. PlayerMovement reads getPlayerID when it hits a "Blubber" to decide whether the
 * player dies or destroys the enemy. The material is chosen from playerID in Start.
 */
using UnityEngine;

public class MoverRevealScript : MonoBehaviour
{

	private Color trueColor;
	private Color mixedColor;
	private Material material;

	public Material aMaterial;
	public Material bMaterial;
	public Material defaultMaterial;
	public float maxDistance;
	public int playerID;
	private GameObject playerA;
	private GameObject playerB;

	void Start ()
	{
		// Starts hidden with a trigger collider, so players pass through it until it is revealed.
		renderer.enabled = false;
		if (particleSystem != null)
		{
			particleSystem.renderer.enabled = false;
			// Zero alpha on the start color affects only particles emitted from now on.
			particleSystem.startColor = new Color(particleSystem.startColor.r, 
			                                      particleSystem.startColor.g, 
			                                      particleSystem.startColor.b, 
			                                      0f);
		}
		collider.isTrigger = true;
		if (playerID == 1)
			material = aMaterial;
		else if (playerID == 2)
			material = bMaterial;
		else
			material = defaultMaterial;
		renderer.material = material;

		playerA = GameObject.Find ("PlayerA");
		playerB = GameObject.Find ("PlayerB");
	}
	
	void Update ()
	{
		bool reveal = false;
		if (playerID == 1) {
			reveal = reveal || checkAReveal();
		} else if (playerID == 2) {
			reveal = reveal || checkBReveal();
		} else {
			// Any other ID is shown to whichever player is near; short-circuit || skips B's check
			// when A already reveals it.
			reveal = reveal || checkAReveal() || checkBReveal();
		}
		
		if (reveal) {
			renderer.enabled = true;
			// A solid collider lets PlayerMovement.OnCollisionEnter fire, because trigger
			// colliders raise only trigger events.
			collider.isTrigger = false;
			if (particleSystem != null)
			{
				particleSystem.renderer.enabled = true;
				particleSystem.startColor = new Color(particleSystem.startColor.r, 
				                                      particleSystem.startColor.g, 
				                                      particleSystem.startColor.b, 
				                                      255f);
			}
		} else {
			renderer.enabled = false;
			collider.isTrigger = true;
			if (particleSystem != null)
			{
				particleSystem.renderer.enabled = false;
				particleSystem.startColor = new Color(particleSystem.startColor.r, 
				                                      particleSystem.startColor.g, 
				                                      particleSystem.startColor.b, 
				                                      0f);
			}
		}
	}

	bool checkAReveal() {
		// A destroyed GameObject compares equal to null in Unity, so this also picks up a player
		// re-created under the same name.
		if (playerA == null) 
			playerA = GameObject.Find("PlayerA");
		return (playerA != null) && (Vector3.Distance(playerA.transform.position,transform.position) < 1.5);
	}
	
	bool checkBReveal() {
		if (playerB == null)
			playerB = GameObject.Find("PlayerB");
		return (playerB != null) && (Vector3.Distance(playerB.transform.position,transform.position) < 1.5);
	}

	public int getPlayerID() {
		return playerID;
	}
}
