using UnityEngine;

/// <summary>
/// A health, energy or food bar: shows pcur out of pmax by scaling its own transform on x.
/// </summary>
public class Bar : MonoBehaviour {

	public int pmax;
	public int pcur;

	public void SetMax (int max) {
		pmax = max;
	}

	public void SetCurrent (int current) {
		pcur = Mathf.Clamp (current, 0, pmax);
		transform.localScale = new Vector3 ((float)pcur / pmax, transform.localScale.y, transform.localScale.z);
	}
}
