using UnityEngine;

/// <summary>
/// Spreads distance checks over frames, checking iupd objects of each list per frame, and turns
/// each one on or off by distance from this object.
/// </summary>
public class optimizeLOD : MonoBehaviour {

	public float dist;
	public int iupd;
	public bool on;

	int x;

	int a;
	int b;
	int c;

	GameObject[] g;
	GameObject[] gd;
	GameObject[] gr;
	GameObject[] gb;
	// Use this for initialization
	void Awake () {
		g = GameObject.FindGameObjectsWithTag ("gd");
	
		gd = GameObject.FindGameObjectsWithTag ("dog");

		gb = GameObject.FindGameObjectsWithTag ("bird");

		Debug.Log (gb.Length);
		Debug.Log (gd.Length);
	}
	
	// Update is called once per frame
	void Update () {
		if (on)
		for (int i = 0; i < iupd; i++) {

				x++;
				// The index wraps round; an empty list or a destroyed object is skipped.
				if (x >= g.Length)
					x = 0;


				if (x < g.Length && g [x] != null)
				if (Vector3.Distance (g [x].transform.position, this.transform.position) < dist) {
						g [x].SetActive (true);
				} else {
						g [x].SetActive (false);
				}


				a++;
				b++;
				if (b >= gd.Length)
					b = 0;

					if (b < gd.Length && gd [b] != null)
						if (Vector3.Distance (gd [b].transform.position, this.transform.position) < dist / 1.5f) {
							gd [b].SetActive (true);
					} else {
							gd [b].SetActive (false);
					}


				c++;
				if (c >= gb.Length)
					c = 0;

					if (c < gb.Length && gb [c] != null)
						if (Vector3.Distance (gb [c].transform.position, this.transform.position) < dist / 1.5f) {
							gb [c].SetActive (true);
					} else {
							gb [c].SetActive (false);

					}



		}
	}
}
