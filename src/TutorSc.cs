/*
 * After 6 seconds, slides its object upward at 230 units per second, then destroys it after 10
 * seconds.
 */
using UnityEngine;

public class TutorSc : MonoBehaviour {

	float t;
	void Update () {
t+=Time.deltaTime;
			if (t>6)
			transform.localPosition += new Vector3 (0, 230*Time.deltaTime, 0);
		if (t>10)
		Destroy (this.gameObject);
	}
}
