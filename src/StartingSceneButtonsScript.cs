using UnityEngine;

public class StartingSceneButtonsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			Touch t = Input.GetTouch(0);
			GameObject buttons = GameObject.Find("/Buttons");
			// Only the first touch counts, and only when it lands on the /Buttons texture.
			if (buttons != null && buttons.GetComponent<GUITexture>().HitTest(t.position)) {
				Debug.Log("Play!");
				Application.LoadLevel(1);
			}
		}
		if (Input.GetButtonUp("Jump")) {
			Debug.Log("Play!");
			Application.LoadLevel(1);
		}
	}
}
