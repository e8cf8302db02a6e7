/*
 * Runs the start menu. It sizes the GUI for the screen, loads saved records once, then reads keys,
 * touches and mouse clicks every frame. Touching one of the three characters sets the season and
 * calls ShowLandscape, which swaps terrain, tree and rock textures and shows only that season's
 * characters. Touching a difficulty button, or a call to Play, stores the difficulty in
 * ApplicationModel and loads build index 2. The private static season mirrors
 * ApplicationModel.season, which carries the choice into the next scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StartingSceneScript : MonoBehaviour {

	public GameObject wizard;
	public GameObject snowman;
	public GameObject elf;
	public GameObject candycane;
	public GameObject pumpkin;
	public GameObject pumpkinMan;
	public Terrain ter;
	public GameObject landscape;
	public GUIText onScreenMessage;

	public GameObject[] buttons;

	/// <summary>
	/// Static, so it survives scene reloads. Start still overwrites it from ApplicationModel.season
	/// so both agree.
	/// </summary>
	private static int season = 0;

	void Start()
	{
		//check device resolution to scale gui elements
		if (Screen.width > 1200) {
			// A width above 1200 (e.g. 1280) sets scaleDouble, below 500 (e.g. 480) sets scale075,
			// and 500 to 1200 sets neither. Neither flag is ever cleared here.
			ApplicationModel.scaleDouble = true;
		} else if (Screen.width < 500) {
			ApplicationModel.scale075 = true;
		}
		Debug.Log ("Screen width=" + Screen.width + " scaling GUI elements");

		try {
			// lastGameEndingTime keeps its MinValue default until other code changes it, so the
			// file is read only while that holds. A missing or malformed file is caught here,
			// leaving records at their defaults or partly read.
			if (ApplicationModel.lastGameEndingTime == DateTime.MinValue) {
				Debug.Log ("Reading properties");
				ApplicationModel.ReadProperties ();
			}
		} catch (Exception e) {
			Debug.Log ("Error accessing property files: " + e.Message);
		}
		season = ApplicationModel.season;
		// Kinematic bodies ignore forces and gravity, so these two stay wherever the code places
		// them.
		snowman.GetComponent<Rigidbody>().isKinematic = true;
		pumpkinMan.GetComponent<Rigidbody>().isKinematic = true;

		InitAds ();

	}

	/// <summary>
	/// Enables banner ads.
	/// </summary>
	private void InitAds() {
		try {
			ApplicationModel.bannersEnabled = true;
		} catch (Exception e) {
			Debug.Log ("Error starting ads. " + e.Message);
		}
	}

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)
			|| Input.GetKeyDown (KeyCode.Home)) {
			Application.Quit ();
		}

		//capture screenshot
		if (Input.GetKeyDown ("p")) {
			Application.CaptureScreenshot("screenshot1.png");
		}

		//toggle landscape
		if (Input.GetKeyDown ("o")) {
			// Pre-increment wraps past 1: from 1 it becomes 2, which is greater than 1, so it
			// resets to 0. This key therefore toggles between seasons 0 and 1 only and never
			// reaches 2.
			if(++season>1)
				season = 0;
			ApplicationModel.season = season;
			ShowLandscape();
		}

		//note capture touch drag event to detect buttons pressed
		if (Input.touchCount > 0 || Input.GetMouseButton(0)) {
			Vector2 touchPosition = Vector2.zero;
			if (Input.touchCount == 0) {
				touchPosition = Input.mousePosition;
			} else {
				touchPosition = Input.GetTouch (0).position;
			}

			Ray ray = Camera.main.ScreenPointToRay (touchPosition);
			RaycastHit hit;
			// Only colliders within 25 units count, and the name prefix picks the season. The
			// touched character is moved to one fixed spot and turned 120 degrees about the
			// vertical axis.
			if (Physics.Raycast(ray, out hit, 25.0f)) {
				if(hit.collider.gameObject.name.StartsWith("Pumki")) {
					season = 0;
					ShowLandscape();
					pumpkinMan.transform.position = new Vector3 (197.0f, 8.0f, 5.0f);
					Quaternion rot = Quaternion.identity;
					rot.eulerAngles = new Vector3 (0.0f, 120.0f, 0.0f); //note: it seems incorrect to set rotation through quaternions.x, y and z
					pumpkinMan.transform.rotation = rot;
					ApplicationModel.season = season;
				}
				if(hit.collider.gameObject.name.StartsWith("Snowy")) {
					season = 1;
					ShowLandscape();
					snowman.transform.position = new Vector3 (197.0f, 8.0f, 5.0f);
					Quaternion rot = Quaternion.identity;
					rot.eulerAngles = new Vector3 (0.0f, 120.0f, 0.0f); //note: it seems incorrect to set rotation through quaternions.x, y and z
					snowman.transform.rotation = rot;
					ApplicationModel.season = season;
				}
				if(hit.collider.gameObject.name.StartsWith("Wizard")) {
					season = 2;
					ShowLandscape();
					wizard.transform.position = new Vector3 (197.0f, 8.0f, 5.0f);
					Quaternion rot = Quaternion.identity;
					rot.eulerAngles = new Vector3 (0.0f, 120.0f, 0.0f); //note: it seems incorrect to set rotation through quaternions.x, y and z
					wizard.transform.rotation = rot;
					ApplicationModel.season = season;
				}
			}
				
			// A leading slash makes Find match only root-level objects, and a button that isn't
			// found is skipped. HitTest checks the touch against the GUITexture's screen
			// rectangle.
			GameObject playButton = GameObject.Find ("/EasyButton");
			if (playButton != null) {
				if(playButton.GetComponent<GUITexture> ().HitTest(touchPosition)) {
					Debug.Log("Play Easy!");

					ApplicationModel.difficulty=1;
					onScreenMessage.transform.position = new Vector3 (0.5f, 0.7f, -1);
					onScreenMessage.GetComponent<GUIText> ().text = "Loading...";

					// Every difficulty loads build index 2; the choice differs only in
					// ApplicationModel.difficulty.
					Application.LoadLevel(2);
				}
			}
			playButton = GameObject.Find ("/MediumButton");
			if (playButton != null) {
				if(playButton.GetComponent<GUITexture> ().HitTest(touchPosition)) {
					Debug.Log("Play Medium!");

					ApplicationModel.difficulty=2;
					onScreenMessage.transform.position = new Vector3 (0.5f, 0.7f, -1);
					onScreenMessage.GetComponent<GUIText> ().text = "Loading...";

					Application.LoadLevel(2);
				}
			}
			playButton = GameObject.Find ("/HardButton");
			if (playButton != null) {
				if(playButton.GetComponent<GUITexture> ().HitTest(touchPosition)) {
					Debug.Log("Play Hard!");

					ApplicationModel.difficulty=3;
					onScreenMessage.transform.position = new Vector3 (0.5f, 0.7f, -1);
					onScreenMessage.GetComponent<GUIText> ().text = "Loading...";

					Application.LoadLevel(2);
				} 
			}
		}

		//emulator controls
		if(Input.GetButtonUp ("Jump")) {
			Debug.Log("Emulator Play!");
			ApplicationModel.difficulty=3;
			Application.LoadLevel(2);
		}

		//android menus
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				
				Ray ray = Camera.main.ScreenPointToRay (touch.position);
				RaycastHit hit;
				
				if (Physics.Raycast (ray, out hit)) {
					hit.transform.SendMessage ("Poked");
					Debug.Log ("Hit " + hit.transform.name);
				}
			}
		}
	}

	private void ShowLandscape() {
		// Season 2 reuses season 0's textures and differs only in which characters are active.
		string rockTexture = string.Empty, iceTexture = string.Empty, groundTexture = string.Empty, treeTexture = string.Empty;
		int t1Scale = 1, t2Scale = 2;
		switch(season) {
		case 0:
			rockTexture = "Rock1";
			iceTexture = "Ground_02";
			groundTexture = "Ground_01";
			treeTexture = "Atlas1summer";
			pumpkin.SetActive(true);
			snowman.SetActive(false);
			pumpkinMan.SetActive (true);
			wizard.SetActive (false);
			break;
		case 1:
			rockTexture = "Rock1winter";
			iceTexture = "Ice-0100";
			groundTexture = "Ground_01winter";
			treeTexture = "Atlas1winter";
			pumpkin.SetActive(false);
			pumpkinMan.SetActive (false);
			snowman.SetActive(true);
			wizard.SetActive (false);
			break;
		case 2:
			rockTexture = "Rock1";
			iceTexture = "Ground_02";
			groundTexture = "Ground_01";
			treeTexture = "Atlas1summer";
			pumpkin.SetActive(false);
			snowman.SetActive(false);
			pumpkinMan.SetActive (false);
			wizard.SetActive (true);
			break;
		}
		Debug.Log ("Changing season");
		landscape.SetActive (true);
		//Texture scaling
		// Two splat layers: layer 0 tiles every 1 unit and layer 1 every 2 units.
		SplatPrototype[] splatPrototypes = new SplatPrototype[2];
		// Assigning the array replaces all terrain layers. A texture not found under a Resources
		// folder loads as null.
		splatPrototypes[0] = new SplatPrototype();
		Texture2D iceTex = (Texture2D)Resources.Load(iceTexture);
		Debug.Log ("Ice-0010 texture " + ((iceTex == null) ? "not loaded" : "loaded"));
		splatPrototypes[0].texture = iceTex; //road
		splatPrototypes[0].tileSize = new Vector2(t1Scale, t1Scale);
		splatPrototypes[1] = new SplatPrototype();
		splatPrototypes[1].texture = (Texture2D)Resources.Load(groundTexture);
		splatPrototypes[1].tileSize = new Vector2(t2Scale, t2Scale);
		Debug.Log ("ts0 " + splatPrototypes [0] + " ts1 " + splatPrototypes [1]);
		ter.terrainData.splatPrototypes = splatPrototypes;

		Texture2D rockTex = (Texture2D)Resources.Load(rockTexture);
		Texture2D treeTex = (Texture2D)Resources.Load(treeTexture);

		// FindObjectsOfType returns active objects only, so an inactive tree or rock keeps its old
		// texture. Reading material gives each renderer its own copy, leaving the shared asset
		// unchanged.
		GameObject[] allObjects = FindObjectsOfType<GameObject>();
		for ( int i = 0; i < allObjects.Length; i++ ){
			if(allObjects[i].name.StartsWith("Tree")) {
				allObjects[i].GetComponent<Renderer>().material.mainTexture = treeTex;
				allObjects[i].SetActive(true);
			} else if(allObjects[i].name.StartsWith("Rock")) {
				allObjects[i].GetComponent<Renderer>().material.mainTexture = rockTex;
			}
		}

		// Every button in the inspector array is switched back on after each season change.
		foreach(GameObject button in buttons) {
			button.SetActive(true);
		}

	}

	//handle menu buttons pressing
	public void Play(int difficulty) {
		if(difficulty==1) {
			Debug.Log("Play easy");
		} else if(difficulty==2) {
			Debug.Log("Play medium");
		} else if(difficulty==3) {
			Debug.Log("Play hard");
		}
		if(difficulty>0) {
			ApplicationModel.difficulty=difficulty;
			ApplicationModel.season = season;
			onScreenMessage.transform.position = new Vector3 (0.5f, 0.7f, -1);
			onScreenMessage.GetComponent<GUIText> ().text = "Loading...";

			Application.LoadLevel(2);
		}
	}

	private void OnFullscreenLoaded() {
		if (!ApplicationModel.enableIntesAds) {
			return;
		}
	}

	private void OnFullscreenFinished() {
	}

	private void OnBannerClicked() {
		Debug.Log ("Banner Clicked!\n");
	}

	private void OnBannerLoaded() {
		Debug.Log ("Banner Loaded!\n");
	}

	private bool isAdColonyAdAvailable() {
		return false;
	}

	private void ShowAdColonyAd() {
	}

	private void OnAdColonyAdShowOver() {
	}

}
