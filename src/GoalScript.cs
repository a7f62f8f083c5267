/*
 * Loads nextLevel once both players are within 0.75 units of the goal. The player references are
 * looked up again while they are null, because GameStateScript creates the players and may destroy
 * them. GameStateScript also reads nextLevel to detect the boss level.
 */
using UnityEngine;

public class GoalScript : MonoBehaviour
{
	public AudioClip sound;
	public string nextLevel;
	private GameObject playerA;
	private GameObject playerB;

	void Start ()
	{
		playerA = GameObject.Find ("PlayerA");
		playerB = GameObject.Find ("PlayerB");
	}

	void Update ()
	{
		if (checkAReveal() && checkBReveal()){
			Application.LoadLevel(nextLevel);
		}
	}

	bool checkAReveal() {
		if (playerA == null) 
			playerA = GameObject.Find("PlayerA");
		return (playerA != null) && (Vector3.Distance(playerA.transform.position,transform.position) < 0.75);
	}
	
	bool checkBReveal() {
		if (playerB == null)
			playerB = GameObject.Find("PlayerB");
		return (playerB != null) && (Vector3.Distance(playerB.transform.position,transform.position) < 0.75);
	}
}
