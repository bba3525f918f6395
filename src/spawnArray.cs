/*
 * Spawns a copy of stillArray where an arrow strikes this object, parented to it. After each
 * spawn, further spawns are blocked for 3 seconds.
 */
using UnityEngine;

public class spawnArray : MonoBehaviour {
	public GameObject stillArray;
	private float spawnTime;
	private float spawnTimeRat=3;
	public int i;
	private bool isSpawn;
	// Use this for initialization
	void Start () {
		spawnTime = spawnTimeRat + Time.time;
		isSpawn = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Reopens spawning and resets the hit counter once the 3-second window has passed.
		if (spawnTime < Time.time&& !isSpawn) {
			isSpawn = true;
			i = 0;
		}
	}
	void OnCollisionEnter(Collision hit){
		GameObject hitObj = hit.gameObject; 
		if (hitObj.tag == "arrow") {
			i++;
			// Only the first arrow hit after a reset spawns a copy. A hit at time 5 blocks
			// spawning until after time 8.
			if (i == 1&&isSpawn) {
				isSpawn = false;
				spawnTime = spawnTimeRat + Time.time;
				GameObject targetSingleArrow = Instantiate (stillArray, hitObj.transform.position, stillArray.transform.rotation);
				targetSingleArrow.transform.parent = gameObject.transform;
			}
		}
	}
}
