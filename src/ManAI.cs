using UnityEngine;

/// <summary>
/// A person: a plain one, or typeName "police", "dog", "hippie" or "emo". State 1, butted, runs from the
/// player; state 2, a policeman or dog man, comes at him. At no health he is counted as a kill and removed.
/// </summary>
public class ManAI : MonoBehaviour {

	public int healthCurrent;
	public string typeName;
	public int butterNum;
	public int headButted;
	public float speed;

	int state;
	PlayerController pc;

	void Awake () {
		pc = GameObject.Find ("GameManager").GetComponent<PlayerController> ();
	}

	public void SetState (int s) {
		state = s;
	}

	void Update () {
		if (healthCurrent <= 0)
		{
			pc.counter_PeopleKill++;
			if (typeName == "hippie") pc.counter_HippieKill++;
			if (typeName == "emo") pc.counter_EmoKill++;
			Destroy (gameObject);
			return;
		}
		if (state == 0) return;
		Vector3 dir = (pc.player.transform.position - transform.position).normalized * speed * Time.deltaTime;
		transform.position += state == 1 ? dir * -1 : dir;
	}
}
