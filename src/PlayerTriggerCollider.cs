/*
 * Records the tagged object the player's trigger last entered, which PlayerController reads as
 * coltag and colobj. Touching a car knocks the player back at 20 units per second and costs 5
 * health. Any trigger exit clears both fields, and StartEat calls PlayerFood after 0.2 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerTriggerCollider : MonoBehaviour {

	public Rigidbody rb;

	public string coltag;
	public GameObject colobj;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject	 != null)
		{
			colobj=col.gameObject;
			coltag=col.gameObject.tag;

			if (col.gameObject.tag=="car")
			{
					Vector3 dir = transform.position - col.transform.position;
					rb.velocity=dir.normalized*20;
					GameObject.Find ("GameManager").GetComponent<PlayerController>().healthCurrent-=5;
			}

		} else
		{
			coltag="null";
		}
	}



	void OnTriggerExit(Collider col)
	{
		colobj=null;
		coltag="null";
	}

	IEnumerator StartEat() 
	{
		yield return new WaitForSeconds(0.2f);
		GameObject.Find ("GameManager").GetComponent<PlayerController>().PlayerFood();
	}
}
