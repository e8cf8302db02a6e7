/*
 * Drives the Animator's "JumpDown" bool: true while this object overlaps an object named
 * "JumpTrigger", false once it leaves.
 */
using UnityEngine;

public class AnimTriggers : MonoBehaviour {
	private Animator animator;
	// Use this for initialization
	void Start () {
		animator = gameObject.GetComponent<Animator>();
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name == "JumpTrigger") {
			animator.SetBool ("JumpDown", true);
		}
	}
	
	private void OnTriggerExit(Collider col)
	{
		if (col.gameObject.name == "JumpTrigger") {
			animator.SetBool ("JumpDown", false);
		}
	}
}
