using UnityEngine;

/// <summary>
/// A dog, rat or bird bot; it is removed once its health is gone.
/// </summary>
public class BotController : MonoBehaviour {

	public int healthCurrent;

	void Update () {
		if (healthCurrent <= 0)
			Destroy (gameObject);
	}
}
