/*
 * Installs Build as the engine's loader and then loads a level by name. Build runs for this load
 * and for any later load that Engine.Step makes after a script asks for a level, and every level
 * starts with a 1024 by 768 camera. Level1 lays out the game state, a player template, floor tiles
 * from the text grid, movers, a boss ringed by splitters, and a goal. All of them share the same
 * three materials. The player and splitter templates come from Engine.Prefab, so they stay out of
 * the scene, Find does not see them and their scripts do not run.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the levels in code, as the engine would load them from its scenes: the menu, one small
/// level in which every script runs, and a camera alone for any other name. Materials, clips and
/// skin styles are blank placeholders with names.
/// </summary>
public static class Levels {
	static readonly Material green = new Material { name = "Green" };
	static readonly Material blue = new Material { name = "Blue" };
	static readonly Material grey = new Material { name = "Grey" };

	// Floor tiles by row (z) and column (x): 1 and 2 are the players' colours, 0 is neutral.
	static readonly string[] floor = {
		"1111000000000",
		"12..000000000",
		"2222000000000",
		"....000000000",
		"....000000000",
	};

	/// <summary>
	/// Engine.Load clears the scene and reseeds Random before it calls the loader, so the loader
	/// must be set first; it then stays set for later loads.
	/// </summary>
	public static void Load(string name) {
		Engine.loader = Build;
		Engine.Load(name);
	}

	static void Build(string name) {
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.pixelWidth = 1024;
		camera.pixelHeight = 768;
		// Any other name, such as Victory or Empty, gets only the camera.
		if (name == "TeamTwoSee")
			new GameObject("Menu").AddComponent<MainMenu>().customGUIskin = new GUISkin("GameTitle", "StartButton", "HelpButton", "BackButton");
		else if (name == "Level1")
			Level1();
	}

	static void Level1() {
		GameStateScript state = new GameObject("GameStateHolder").AddComponent<GameStateScript>();
		// At(0, 0) stands on the '1' tile of row 0, and At(0, 2) on the '2' tile of row 2.
		state.spawnPointA = At(0, 0);
		state.spawnPointB = At(0, 2);
		state.maxLives = 5;
		state.spawnSound = new AudioClip { name = "Spawn" };
		state.backgroundMusic = Sound(state.gameObject, "BackgroundMusic");
		state.backgroundMusic.Play();
		state.bossMusic = Sound(state.gameObject, "BossMusic");
		state.gameOverMusic = Sound(state.gameObject, "GameOverMusic");
		state.customGUIskin = new GUISkin("Livebar", "LiveFull", "LiveEmpty", "GameOver", "YouWin", "BackButton");

		// Instantiate copies a component's fields, so any copy of this template gets the materials
		// and sound set here.
		GameObject player = Box(Engine.Prefab("Player"), At(0, 0), 0.5f, false);
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.aMaterial = green;
		movement.bMaterial = blue;
		movement.defaultMaterial = grey;
		movement.hitSound = new AudioClip { name = "Hit" };
		player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		state.playerPrefab = player;

		// Row z and column x become the tile's position. For example, row 1, column 1 holds '2',
		// which gives a tile at (1, -0.5, 1) with playerID 2. Its y of -0.5 and size of 1 put its
		// top at 0.
		for (int z = 0; z < floor.Length; z++)
			for (int x = 0; x < floor[z].Length; x++)
				if (floor[z][x] != '.') {
					FloorScript tile = Box(new GameObject("Floor"), new Vector3(x, -0.5f, z), 1, false).AddComponent<FloorScript>();
					tile.playerID = floor[z][x] - '0';
					tile.aMaterial = green;
					tile.bMaterial = blue;
					tile.defaultMaterial = grey;
				}
		// It sits in front of row 0, at z -1, where the grid has no tiles.
		GameObject movingTile = Box(new GameObject("MovingTile"), new Vector3(5, -0.5f, -1), 1, false);
		movingTile.tag = "MovingTile";
		movingTile.AddComponent<MovingTileScript>().wayPoints = new List<Vector3> { new Vector3(5, -0.5f, -1), new Vector3(8, -0.5f, -1) };

		state.blubbers = new List<GameObject> { Blubber(1, 6), Blubber(2, 9) };
		Mover("Mover", 0, At(6, 3)).AddComponent<RandomMoveScript>().wayPoints = new List<Vector3> { At(6, 3), At(8, 3), At(7, 2) };
		Box(new GameObject("ExtraLife"), At(4, 4), 0.5f, true);

		// Instantiate would give each copy its own list, copied from this empty one.
		GameObject splitter = Splitter(Engine.Prefab("Splitter"), 0, At(0, 0));
		splitter.AddComponent<MovingTileScript>().wayPoints = new List<Vector3>();
		GameObject boss = Box(new GameObject("Boss"), new Vector3(11, 0.5f, 2), 1, true);
		boss.AddComponent<BossScript>().splitter = splitter;
		// There are four splitters, each 1.5 from the boss's centre, with green on the low-x and
		// low-z sides and blue on the others. Parenting only ties their lifetime to the boss:
		// destroying the boss removes them, and their positions stay world positions.
		Splitter(new GameObject("AttachedSplitter"), 1, At(9.5f, 2)).transform.parent = boss.transform;
		Splitter(new GameObject("AttachedSplitter"), 1, At(11, 0.5f)).transform.parent = boss.transform;
		Splitter(new GameObject("AttachedSplitter"), 2, At(12.5f, 2)).transform.parent = boss.transform;
		Splitter(new GameObject("AttachedSplitter"), 2, At(11, 3.5f)).transform.parent = boss.transform;

		// It has a Renderer but no Collider, so the physics step reports no contacts for it.
		GoalScript goal = new GameObject("GoalPrefab").AddComponent<GoalScript>();
		goal.transform.position = At(6, 1);
		goal.gameObject.AddComponent<Renderer>();
		goal.nextLevel = "Victory";
	}

	// A point at a player's height over the floor.
	static Vector3 At(float x, float z) {
		// A height of 0.25 is half of a 0.5 box, so the box's bottom rests at 0, on top of a floor
		// tile.
		return new Vector3(x, 0.25f, z);
	}

	/// <summary>
	/// A trigger still reports contacts, but the physics step only lands falling bodies on
	/// colliders that are not triggers.
	/// </summary>
	static GameObject Box(GameObject box, Vector3 position, float size, bool trigger) {
		box.transform.position = position;
		box.transform.localScale = new Vector3(size, size, size);
		box.AddComponent<Renderer>();
		box.AddComponent<Collider>().isTrigger = trigger;
		return box;
	}

	static AudioSource Sound(GameObject holder, string clip) {
		AudioSource source = holder.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}

	static GameObject Mover(string name, int playerID, Vector3 position) {
		GameObject mover = Box(new GameObject(name), position, 0.5f, false);
		MoverRevealScript reveal = mover.AddComponent<MoverRevealScript>();
		reveal.playerID = playerID;
		reveal.aMaterial = green;
		reveal.bMaterial = blue;
		reveal.defaultMaterial = grey;
		return mover;
	}

	// A mover of one player's colour, between two points of the back row.
	static GameObject Blubber(int playerID, float x) {
		// Gravity is off, so the physics step never pulls it down.
		GameObject blubber = Mover("Blubber", playerID, At(x, 4));
		blubber.AddComponent<EnemyBehaviourScript>();
		blubber.AddComponent<MovingTileScript>().wayPoints = new List<Vector3> { At(x, 4), At(x + 1, 4) };
		blubber.AddComponent<Rigidbody>().useGravity = false;
		blubber.AddComponent<ParticleSystem>();
		return blubber;
	}

	static GameObject Splitter(GameObject splitter, int playerID, Vector3 position) {
		Box(splitter, position, 0.5f, true).AddComponent<SplitterScript>().playerID = playerID;
		// The material follows the colour: 1 is green, 2 is blue and anything else is grey. Box
		// has already added the Renderer this needs.
		splitter.renderer.material = playerID == 1 ? green : playerID == 2 ? blue : grey;
		splitter.AddComponent<ParticleSystem>();
		return splitter;
	}
}
