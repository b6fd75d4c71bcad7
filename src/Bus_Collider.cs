using UnityEngine;

public class Bus_Collider : MonoBehaviour {

	public GameObject Hitting_Car_Dialogue;
	public GameObject Minus_50;

	public void Stater(){
		Hitting_Car_Dialogue.SetActive (false);
		Minus_50.SetActive (false);
	}

	/// <summary>
	/// Hitting a traffic object shows both popups, costs 50 coins and damages the bus.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.GetComponent<TSTrafficAI> () != null) {
			Hitting_Car_Dialogue.SetActive (true);
			Minus_50.SetActive (true);
			PlayerPrefs.SetInt ("COINS", PlayerPrefs.GetInt ("COINS") - 50);
			FindObjectOfType<Demage_Manager> ().Hit ();
		}
	}
}
