/*
 * Spawns a fixed number of snowflake copies around one area at startup, then each frame moves any
 * flake that has fallen below zero height back up to a random spot above, so the same objects keep
 * recycling.
 */
using UnityEngine;

public class SnowFlakesCreatorScript : MonoBehaviour {

	public int nbrOfSnowFlakes;
	public GameObject snowFlakeObject;
	GameObject[] flakes;
	
	// Use this for initialization
	void Start () {
		System.Random generator = new System.Random(System.DateTime.Now.Millisecond);
		flakes = new GameObject[nbrOfSnowFlakes];
		for(int i=0; i<nbrOfSnowFlakes; i++) {
			// Next excludes its upper bound, so the spawn ranges are x 170 to 229, y 5 to 44 and z
			// 0 to 29.
			GameObject flake = Instantiate(snowFlakeObject, new Vector3(200f+generator.Next(-30,30),15f+generator.Next(-10,30), 20f+generator.Next(-20,10)), Quaternion.identity);
			flake.transform.Rotate(90, 0, 0);
			// Mass grows with index: flake 0 gets 0.01 and flake 99 gets 1.0.
			flake.GetComponent<Rigidbody>().mass = (i+1)/100f;
			flake.GetComponent<Rigidbody>().drag = generator.Next(1,5);
			flake.name = "Flake"+i;
			flakes[i] = flake;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A new generator is seeded from the current millisecond on every frame.
		System.Random generator = new System.Random(System.DateTime.Now.Millisecond);
		for(int i=0; i<nbrOfSnowFlakes; i++) {
			if (flakes[i].transform.position.y < 0) {
				// Respawn height is 30 to 34.
				Vector3 snow = new Vector3(200f+generator.Next(-30,30),35f+generator.Next(-5,0), 20f+generator.Next(-15,10));
				flakes[i].transform.position = snow;
			}
		}
	}
}
