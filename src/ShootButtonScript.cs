using UnityEngine;

public class ShootButtonScript : MonoBehaviour {

	public Texture[] buttonTexture;
	
	// Use this for initialization
	void Start () {
		// ApplicationModel.season must index buttonTexture, one texture per season.
		GetComponent<GUITexture>().texture = buttonTexture[ApplicationModel.season];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
