using System;
using UnityEngine;

/// <summary>
/// Sits beside the level's message text: keeps the text that ShowOSM set on screen for the time it
/// asks, then clears it. A newer message replaces the older one and its time.
/// </summary>
public class OnScreenMsgTextScript : MonoBehaviour {

	private DateTime hideAt = DateTime.MaxValue;

	public void ShowMessageForMillis(long millis) {
		hideAt = DateTime.Now.AddMilliseconds(millis);
	}

	// Update is called once per frame
	void Update () {
		if (DateTime.Now >= hideAt) {
			GetComponent<UnityEngine.UI.Text>().text = string.Empty;
			hideAt = DateTime.MaxValue;
		}
	}
}
