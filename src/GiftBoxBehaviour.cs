using UnityEngine;

/// <summary>
/// On the gift box. Once sent, the box moves toward the target at a steady speed until it is there,
/// then is left where it is.
/// </summary>
public class GiftBoxBehaviour : MonoBehaviour {

	private const float unitsPerSecond = 200f;
	private bool sent = false;
	private Vector3 target;

	public void SendBoxToPosition(Vector3 targetPosition) {
		target = targetPosition;
		sent = true;
	}

	// Update is called once per frame
	void Update () {
		if (sent) {
			transform.position = Vector3.MoveTowards(transform.position, target, unitsPerSecond * Time.deltaTime);
			sent = (target - transform.position).sqrMagnitude > 0;
		}
	}
}
