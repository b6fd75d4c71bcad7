/*
 * Trigger at a pickup stop. When the player's bus stops inside it, driving is disabled and
 * passengers walk to the bus's "Door" child. After 3 seconds the passengers are hidden, driving
 * returns, a destination is assigned and coins are added.
 */
using UnityEngine;
using System.Collections;

public class Parking_Collider : MonoBehaviour {

	bool inStay = false;
	GameObject Bus;

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			// Entering the trigger clears inStay, so each new arrival can start one boarding.
			inStay = false;
		}
	}

	void OnTriggerStay (Collider col) {
		if (col.tag == "Player") {			
			// The speed must be below 0.1, and inStay blocks re-triggering on every physics step
			// while parked.
			if (col.GetComponent<Rigidbody> ().velocity.magnitude < 0.1f && !inStay) {
				inStay = true;
				col.gameObject.GetComponent <RCCCarControllerV2> ().enabled = false;
				col.gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
				Bus = col.gameObject;
				StartCoroutine (Load_Passenger ());
				
			}
		}
	}

	IEnumerator Load_Passenger () {
		// Only active objects tagged Passenger at this moment are gathered.
		GameObject[] passengers = GameObject.FindGameObjectsWithTag("Passenger");
		foreach (GameObject passenger in passengers) {
			passenger.GetComponent<Animation> ().Play ("Take 001");
			passenger.GetComponent<Nav_Agent_Target> ().SetTarget (Bus.transform.FindChild ("Door").position);
		}
		yield return new WaitForSeconds (3f);
		foreach (GameObject passenger in passengers) {
			passenger.SetActive (false);
		}
		Bus.GetComponent <RCCCarControllerV2> ().enabled = true;
		GameObject.Find ("Game_Controller").GetComponent<Game_Controller> ().Assign_New_Des_Station ();
		GameObject.Find ("Coins_Manager").GetComponent<Coins_Manager> ().AddCoins ();
	}
}
