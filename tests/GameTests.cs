/*
 * Drives the game scripts through the example's Level1 and menu. Each test loads a level, which
 * clears the scene and reseeds Random, then steps frames while holding keys, clicking or setting
 * positions directly. It then checks positions, renderers, colliders, sounds and what the GUI
 * drew. The player and state helpers look their objects up by name on every call, so they see
 * whatever object currently has that name, and they throw once none does. Start runs two frames
 * because Step gathers its behaviours at the start of a frame, so anything added during the first
 * frame only runs in the second.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts' jobs, run through the example's levels by the stand-in's frame step. Its state is
// static, so the tests of this one class run one after another.
public class GameTests {
	static Transform A { get { return GameObject.Find("PlayerA").transform; } }
	static Transform B { get { return GameObject.Find("PlayerB").transform; } }
	static GameStateScript State { get { return GameObject.Find("GameStateHolder").GetComponent<GameStateScript>(); } }

	static Vector3 At(float x, float z) {
		return new Vector3(x, 0.25f, z);
	}

	static void Start() {
		Levels.Load("Level1");
		Run(2);
	}

	/// <summary>
	/// Keys stay held for every frame of the run and are all released afterwards, so no key carries
	/// into the next call.
	/// </summary>
	static void Run(int frames, params KeyCode[] keys) {
		Input.held.UnionWith(keys);
		for (int frame = 0; frame < frames; frame++)
			Engine.Step();
		Input.held.Clear();
	}

	/// <summary>
	/// The click lasts one frame, because Step clears it after OnGUI. Any level that a button asks
	/// for is loaded at the end of that same Step.
	/// </summary>
	static void Click(float x, float y) {
		Engine.click = new Vector3(x, y, 0);
		Engine.Step();
	}

	/// <summary>
	/// Drops PlayerA far below the floor for one frame; the tests below count each call as one lost
	/// life.
	/// </summary>
	static void Die() {
		A.position = new Vector3(0, -11, 0);
		Run(1);
	}

	// What the GUI drew in the last frame: each element's text, or its style.
	static List<string> Drawn() {
		// An element with empty text shows as its style name, and an element with a null style
		// shows as its text.
		return Engine.drawn.ConvertAll(drawn => string.IsNullOrEmpty(drawn.text) ? drawn.style : drawn.text);
	}

	static Collider Tile(int x, int z) {
		// Tiles sit at whole x and z values, so exact comparison finds them.
		return Engine.scene.Find(tile => tile.name == "Floor" && tile.transform.position.x == x && tile.transform.position.z == z).collider;
	}

	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
	}

	/// <summary>
	/// A hidden tile or mover is both invisible and a trigger, and a trigger does not stop a fall.
	/// </summary>
	static void Shown(bool shown, Collider collider) {
		Assert.Equal(shown, collider.renderer.enabled);
		Assert.Equal(!shown, collider.isTrigger);
	}

	// The end screen: both players are gone and the game-over music plays instead of the level's.
	static void Ended(string screen) {
		Assert.Contains(screen, Drawn());
		Assert.Null(GameObject.Find("PlayerA"));
		Assert.Null(GameObject.Find("PlayerB"));
		Assert.True(State.gameOverMusic.isPlaying);
		Assert.False(State.bossMusic.isPlaying);
	}

	[Fact]
	public void MovingTileWalksItsWayPointsInOrderAndWaitsAtEach() {
		// Empty builds only a camera, so the tile's script is the only script that runs.
		Levels.Load("Empty");
		MovingTileScript tile = new GameObject("Tile").AddComponent<MovingTileScript>();
		tile.wayPoints = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 1) };
		tile.waitTime = 0.5f;
		List<int> stops = new List<int>();
		int still = 0;
		for (int frame = 0; frame < 400; frame++) {
			Vector3 before = tile.transform.position;
			Engine.Step();
			if (Vector3.Distance(before, tile.transform.position) > 0) {
				if (still > 0) {
					// The stop is matched at the position where the tile waited, which is before,
					// not where it has just moved to.
					stops.Add(tile.wayPoints.FindIndex(point => Vector3.Distance(point, before) < 0.05f));
					// A waitTime of 0.5 s is 25 frames of 0.02 s; the range allows up to two extra
					// frames.
					Assert.InRange(still, 25, 27);
				}
				still = 0;
			} else
				still++;
		}
		// After the last waypoint, the tile starts again at the first.
		Assert.Equal(new[] { 0, 1, 2, 0, 1 }, stops.GetRange(0, 5));
	}

	[Fact]
	public void MenuStartsTheLevelAndOpensTheHelpScreen() {
		Levels.Load("TeamTwoSee");
		// The click's own frame drew the menu, so the help screen only shows in the next frame.
		Click(500, 410);
		Run(1);
		Assert.Equal(new[] { "BackButton" }, Drawn());
		Click(500, 410);
		Run(1);
		Assert.Equal(new[] { "GameTitle", "StartButton", "HelpButton" }, Drawn());
		Click(500, 360);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartSpawnsBothPlayersAndPlaysTheBossMusic() {
		Start();
		Near(At(0, 0), A.position);
		Near(At(0, 2), B.position);
		Assert.Equal(1, A.GetComponent<PlayerMovement>().getPlayerID());
		Assert.Equal(2, B.GetComponent<PlayerMovement>().getPlayerID());
		Assert.Equal("Green", A.renderer.material.name);
		Assert.Equal("Blue", B.renderer.material.name);
		Assert.False(State.backgroundMusic.isPlaying);
		Assert.True(State.bossMusic.isPlaying);
	}

	[Fact]
	public void EachPlayerMovesByItsOwnKeysOnlyAndNotWhileFalling() {
		Start();
		// Ten frames moving 0.2 means one unit a second. Each pair of keys brings the player back,
		// so later entries start from the spawn point.
		foreach ((KeyCode key, Transform moved, Transform still, Vector3 by) in new[] {
			(KeyCode.D, A, B, new Vector3(0.2f, 0, 0)), (KeyCode.A, A, B, new Vector3(-0.2f, 0, 0)),
			(KeyCode.W, A, B, new Vector3(0, 0, 0.2f)), (KeyCode.S, A, B, new Vector3(0, 0, -0.2f)),
			(KeyCode.RightArrow, B, A, new Vector3(0.2f, 0, 0)), (KeyCode.LeftArrow, B, A, new Vector3(-0.2f, 0, 0)),
			(KeyCode.UpArrow, B, A, new Vector3(0, 0, 0.2f)), (KeyCode.DownArrow, B, A, new Vector3(0, 0, -0.2f)) }) {
			Vector3 from = moved.position, stays = still.position;
			Run(10, key);
			Near(from + by, moved.position);
			Near(stays, still.position);
		}
		// There is no floor at z -2, and five frames start the fall before D is held.
		A.position = At(0, -2);
		Run(5);
		Run(10, KeyCode.D);
		Assert.Equal(0, A.position.x);
	}

	[Fact]
	public void FloorShowsToItsOwnPlayerWhileOnItAndLetsTheOtherFall() {
		Start();
		// After 70 frames, A has moved 1.4 to x 1.4, over tile (1, 0). B has moved down to z 0.6,
		// over tile (0, 1), which is a '1' tile.
		Run(70, KeyCode.D, KeyCode.DownArrow);
		Shown(true, Tile(1, 0));
		Shown(false, Tile(0, 0));
		Shown(false, Tile(0, 1));
		Assert.True(B.position.y < 0);
	}

	[Fact]
	public void NeutralFloorHidesOnlyWhenTheLastPlayerLeaves() {
		Start();
		A.position = At(4, 0);
		B.position = At(4, 2);
		// A ends at z 0.4 and B at z 1.6, both within 0.75 of the tile at z 1, which is Touch's
		// reach for a 0.5 player and a 1 tile. Then S returns A to z 0 and UpArrow takes B to z 2,
		// each 1 away.
		Run(20, KeyCode.W, KeyCode.DownArrow);
		Shown(true, Tile(4, 1));
		Run(20, KeyCode.S);
		Shown(true, Tile(4, 1));
		Run(20, KeyCode.UpArrow);
		Shown(false, Tile(4, 1));
	}

	[Fact]
	public void FallingCostsALifeAndSendsPlayersAndMoversBack() {
		Start();
		Run(100, KeyCode.RightArrow);
		Die();
		Assert.Equal(4, State.lives);
		Near(At(0, 0), A.position);
		Near(At(0, 2), B.position);
		foreach (GameObject mover in State.blubbers)
			Near(mover.GetComponent<MovingTileScript>().wayPoints[0], mover.transform.position);
	}

	[Fact]
	public void FifthDeathEndsTheGame() {
		Start();
		for (int death = 0; death < 4; death++)
			Die();
		// Four lost lives of five still leaves the game running.
		Assert.DoesNotContain("GameOver", Drawn());
		Die();
		Ended("GameOver");
	}

	[Fact]
	public void ExtraLifeGivesALostLifeBack() {
		Start();
		Die();
		A.position = At(4, 4);
		Run(1);
		Assert.Equal(5, State.lives);
		Assert.Null(GameObject.Find("ExtraLife"));
	}

	[Fact]
	public void ExtraLifeNeverGoesAboveMaxLives() {
		Start();
		A.position = At(4, 4);
		Run(1);
		Assert.Equal(5, State.lives);
	}

	[Fact]
	public void PlayerRidesTheMovingTile() {
		Start();
		// This is the moving tile's first waypoint, and 100 frames are 2 s of its ride towards x
		// 8.
		A.position = At(5, -1);
		Run(100);
		Assert.InRange(A.position.x, 6.5f, 8.5f);
	}

	[Fact]
	public void RandomMoverGoesFromWayPointToWayPoint() {
		Start();
		GameObject mover = GameObject.Find("Mover");
		List<Vector3> wayPoints = mover.GetComponent<RandomMoveScript>().wayPoints;
		HashSet<int> reached = new HashSet<int>();
		// An index of -1 means between waypoints. At least 3 of the four possible values means
		// that at least two waypoints were reached.
		for (int frame = 0; frame < 600; frame++) {
			Run(1);
			reached.Add(wayPoints.FindIndex(point => Vector3.Distance(point, mover.transform.position) < 0.05f));
		}
		Assert.Superset(new HashSet<int> { -1, 0, 1, 2 }, reached);
		Assert.True(reached.Count >= 3);
	}

	[Fact]
	public void MoverShowsOnlyNearAPlayerOfItsColour() {
		Start();
		Collider green = State.blubbers[0].collider, neutral = GameObject.Find("Mover").collider;
		Shown(false, neutral);
		B.position = At(5, 3);
		Run(1);
		Shown(false, green);
		Shown(true, neutral);
		B.position = At(0, 2);
		A.position = At(5, 3);
		Run(1);
		Shown(true, green);
	}

	[Fact]
	public void RunningIntoAMoverKillsItOrThePlayer() {
		Start();
		GameObject green = State.blubbers[0], blue = State.blubbers[1];
		B.position = At(9, 3);
		// At x 8.5, A is 0.5 from the blue mover at x 9, which counts as touching for two 0.5
		// boxes.
		A.position = At(8.5f, 4);
		Run(1);
		// The engine's == makes a destroyed object equal null.
		Assert.True(blue == null);
		Assert.Contains("Enemies: 4", Drawn());
		Assert.Equal("Hit", A.GetComponent<AudioSource>().oneShot.name);
		A.position = At(6.5f, 4);
		Run(1);
		Assert.Equal(4, State.lives);
		Assert.False(green == null);
	}

	[Fact]
	public void SplittersSplitOrKillAndTheBossBreaksIntoSix() {
		Start();
		Assert.Contains("Enemies: 5", Drawn());
		// Each position here lies 0.5 from one attached splitter on one axis, which counts as
		// touching for two 0.5 boxes. For example, (9, 2) meets the green splitter at (9.5, 2).
		A.position = At(9, 2);
		Run(1);
		Assert.Contains("Enemies: 4", Drawn());
		B.position = At(11, 0);
		Run(1);
		A.position = At(10.5f, 2);
		Run(1);
		Assert.Equal(3, State.lives);
		A.position = At(11, 0);
		B.position = At(12, 2);
		Run(1);
		B.position = At(11, 4);
		Run(1);
		Assert.Contains("Enemies: 1", Drawn());
		Run(1);
		Assert.Null(GameObject.Find("Boss"));
		List<int> splitters = Engine.scene.FindAll(splitter => splitter.name == "MovingSplitter").ConvertAll(splitter => splitter.GetComponent<SplitterScript>().getPlayerID());
		Assert.Equal(new[] { 1, 2, 1, 2, 1, 2 }, splitters);
		Assert.Contains("Enemies: 6", Drawn());
	}

	[Fact]
	public void ClearingTheMovingSplittersWinsTheBossLevel() {
		Start();
		foreach (SplitterScript attached in GameObject.Find("Boss").GetComponentsInChildren<SplitterScript>())
			attached.split();
		Run(100);
		// A player sent onto a splitter of its colour splits it, and any other that it touches.
		foreach (GameObject splitter in Engine.scene.FindAll(splitter => splitter.name == "MovingSplitter"))
			if (splitter != null) {
				Assert.DoesNotContain("YouWin", Drawn());
				(splitter.GetComponent<SplitterScript>().getPlayerID() == 1 ? A : B).position = splitter.transform.position;
				Run(1);
				Assert.True(splitter == null);
			}
		// One more frame lets the end screen draw.
		Run(1);
		Ended("YouWin");
	}

	[Fact]
	public void GoalLoadsTheNextLevelWhenBothPlayersReachIt() {
		Start();
		A.position = At(6, 1);
		// One player alone leaves the level loaded.
		Run(1);
		Assert.Equal("Level1", Application.loadedLevelName);
		B.position = At(6, 1.5f);
		Run(1);
		Assert.Equal("Victory", Application.loadedLevelName);
	}

	[Fact]
	public void LevelScreenShowsEnemiesAndLivesAndGoesBackToTheMenu() {
		Start();
		Die();
		// After one death, four of the five life slots are full and one is empty.
		Assert.Equal(new[] { "Enemies: 5", "Livebar", "LiveFull", "LiveFull", "LiveFull", "LiveFull", "LiveEmpty", "BackButton" }, Drawn());
		Click(950, 740);
		Assert.Equal("TeamTwoSee", Application.loadedLevelName);
	}
}
