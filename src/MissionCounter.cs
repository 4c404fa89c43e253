using UnityEngine;

/// <summary>
/// A hydrant (crash_t1) or grave (crash_t2): the first butt crashes it and counts it for the mission.
/// </summary>
public class MissionCounter : MonoBehaviour {

	bool crashed;

	public void GoatButt () {
		if (crashed) return;
		crashed = true;
		PlayerController pc = GameObject.Find ("GameManager").GetComponent<PlayerController> ();
		if (tag == "crash_t1") pc.counter_CrashHydrant++;
		if (tag == "crash_t2") pc.counter_Mogil++;
	}
}
