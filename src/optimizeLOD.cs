/*
 * Culls distant objects in a round robin. Awake caches the objects tagged gd, dog and bird, and
 * while on is set, each Update checks iupd objects from each list against this transform. gd
 * objects stay active within dist, dogs and birds within dist/1.5, and the rest are disabled.
 */
using UnityEngine;

public class optimizeLOD : MonoBehaviour {

	public float dist;
	public int iupd;
	public bool on;

	int gdIndex;

	int dogIndex;
	int birdIndex;

	GameObject[] gdObjects;
	GameObject[] dogs;
	GameObject[] birds;
	// Use this for initialization
	void Awake () {
		// Cached once because the tag search finds only active objects; disabled ones stay in the
		// arrays so they can be enabled again.
		gdObjects = GameObject.FindGameObjectsWithTag ("gd");
	
		dogs = GameObject.FindGameObjectsWithTag ("dog");

		birds = GameObject.FindGameObjectsWithTag ("bird");

		Debug.Log (birds.Length);
		Debug.Log (dogs.Length);
	}
	
	// Update is called once per frame
	void Update () {
		if (on)
		for (int i = 0; i < iupd; i++) {

				gdIndex++;
				// The index wraps round; an empty list or a destroyed object is skipped.
				if (gdIndex >= gdObjects.Length)
					gdIndex = 0;


				if (gdIndex < gdObjects.Length && gdObjects [gdIndex] != null)
				if (Vector3.Distance (gdObjects [gdIndex].transform.position, this.transform.position) < dist) {
						gdObjects [gdIndex].SetActive (true);
				} else {
						gdObjects [gdIndex].SetActive (false);
				}


				dogIndex++;
				if (dogIndex >= dogs.Length)
					dogIndex = 0;

					if (dogIndex < dogs.Length && dogs [dogIndex] != null)
						if (Vector3.Distance (dogs [dogIndex].transform.position, this.transform.position) < dist / 1.5f) {
							dogs [dogIndex].SetActive (true);
					} else {
							dogs [dogIndex].SetActive (false);
					}


				birdIndex++;
				if (birdIndex >= birds.Length)
					birdIndex = 0;

					if (birdIndex < birds.Length && birds [birdIndex] != null)
						if (Vector3.Distance (birds [birdIndex].transform.position, this.transform.position) < dist / 1.5f) {
							birds [birdIndex].SetActive (true);
					} else {
							birds [birdIndex].SetActive (false);

					}



		}
	}
}
