/*
 * Draws the title menu in one of two modes: a title screen with start and help buttons, and a help
 * screen with a back button. The start button loads "Level1", while the help and back buttons only
 * switch the mode. Button and title sizes are scaled once in Start and centred using the camera
 * width read at that time.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	enum Mode { titlescreen, help };
	/// <summary>
	/// Not set in the code before the first OnGUI, so it starts at the default value titlescreen.
	/// </summary>
	Mode mode;
	
	public GUISkin customGUIskin;

	/// <summary>
	/// Read once in Start, so later resolution changes do not recentre the title and buttons,
	/// though BeginArea still uses the current size.
	/// </summary>
	float cameraWidth;

	/* Texture */
	public Texture gameTitleTexture;
	float titleScale = 0.4f;
	/// <summary>
	/// Scaled in Start to 1212 * 0.4 = 484.8 by 485 * 0.4 = 194; buttons become 256 * 0.5 = 128 by
	/// 32.
	/// </summary>
	float titleWidthScaled = 1212f;
	float titleHeightScaled = 485f;

	/* Start Button */
	float buttonScale = 0.5f;
	float buttonWidthScaled = 256f;
	float buttonHeightScaled = 64f;
	
	// Use this for initialization
	void Start () {
		cameraWidth = Camera.main.pixelWidth;

		/* GUI */
		titleWidthScaled *= titleScale;
		titleHeightScaled *= titleScale;
		buttonWidthScaled *= buttonScale;
		buttonHeightScaled *= buttonScale;
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void OnGUI() {
		GUI.skin = customGUIskin;

		GUILayout.BeginArea(new Rect(0,0,Camera.main.pixelWidth,Camera.main.pixelHeight));
		
		switch (mode) {
		case Mode.titlescreen: TitlescreenOnGUI(); break;
		case Mode.help: HelpScreen(); break;
		}
		
		GUILayout.EndArea();
	}

	void TitlescreenOnGUI () {
		GUI.Label(new Rect((cameraWidth-titleWidthScaled)/2f, 60f,titleWidthScaled, titleHeightScaled), 
		          string.Empty,
		          GUI.skin.FindStyle("GameTitle"));
		// The start and help buttons sit at fixed heights of 350 and 400, whatever the screen
		// height.
		if (GUI.Button(new Rect((cameraWidth-buttonWidthScaled)/2f, 350f, buttonWidthScaled, buttonHeightScaled), 
					   string.Empty,
					   GUI.skin.FindStyle("StartButton"))) {
			Application.LoadLevel("Level1");
		}	
		if (GUI.Button(new Rect((cameraWidth-buttonWidthScaled)/2f, 400f, buttonWidthScaled, buttonHeightScaled), 
					   string.Empty,
					   GUI.skin.FindStyle("HelpButton"))) {
			mode = Mode.help;
		}
	}

	void HelpScreen () {
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Placed with GUI.Button and an absolute Rect, so the surrounding GUILayout flexible
		// spaces do not move it; it takes the help button's spot.
		if (GUI.Button(new Rect((cameraWidth-buttonWidthScaled)/2f, 400f, buttonWidthScaled, buttonHeightScaled),
		               string.Empty,
		               GUI.skin.FindStyle("BackButton"))) {
			mode = Mode.titlescreen;
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
	}
}
