/*
 * Ends the drop-off stage: once the Player bus inside this trigger slows below 0.1, it stops the
 * bus and disables driving, once per entry. A coroutine then walks each passenger from the bus's
 * "Door" child toward this object's "People_Point" child, hides them all and opens tutorial stage
 * 3.
 */
using UnityEngine;
using System.Collections;

public class Tut_Dest_Collider : MonoBehaviour {
	bool inStay;
	GameObject Bus;
	void OnTriggerEnter (Collider col){
		if (col.tag == "Player") {
			// Entering resets the latch, so stopping again after a new entry can trigger the
			// sequence again.
			inStay = false;
		
		}
	}

	void OnTriggerStay(Collider col){
		if (col.tag == "Player") {
			// inStay latches so the coroutine starts only once per entry, even though
			// OnTriggerStay runs every physics step.
			if (col.GetComponent<Rigidbody> ().velocity.magnitude < 0.1f && !inStay) {
				inStay = true;
				col.gameObject.GetComponent<RCCCarControllerV2>().enabled=false;
				col.gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
				Bus = col.gameObject;
				StartCoroutine (Load_Passenger());

			}
				
		}
	}

	IEnumerator Load_Passenger(){
		// Bus_Passenger runs before the tag search, because FindGameObjectsWithTag returns only
		// active objects.
		Bus.GetComponent<Bus_Passenger> ().Set_Paseenger_Active (2);
		GameObject[] passengers = GameObject.FindGameObjectsWithTag ("Passenger");
		foreach (GameObject passenger in passengers) {
			passenger.transform.position = Bus.transform.FindChild ("Door").position;
			passenger.GetComponent<Animation> ().Play ("Take 001");
			passenger.GetComponent<Nav_Agent_Target> ().SetTarget (transform.FindChild ("People_Point").position);
			// Passengers leave 0.5 s apart; with four of them the last leaves after 2 s, and all
			// are hidden about 5 s after the stop.
			yield return new WaitForSeconds (0.5f);
		}
		yield return new WaitForSeconds (3f);
		foreach (GameObject passenger in passengers) {
			passenger.SetActive (false);
		}
		GameObject.Find ("TainingMode").GetComponent<GameControllerTraining> ().Enable_Tutorial_3 ();

	}
}
