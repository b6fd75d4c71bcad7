using UnityEngine;

public class Dest_Collider : MonoBehaviour {

	bool inStay = false;

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			inStay = false;
		}
	}

	/// <summary>
	/// Once per visit, a nearly still bus ends the drop-off and gets a new stop.
	/// </summary>
	void OnTriggerStay (Collider col) {
		if (col.tag == "Player") {
			if (col.GetComponent<Rigidbody> ().velocity.magnitude < 0.1f && !inStay) {
				inStay = true;
				GameObject.Find ("Game_Controller").GetComponent<Game_Controller> ().Assign_New_Bus_Station ();
			}
		}
	}
}
