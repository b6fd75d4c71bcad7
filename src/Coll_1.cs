/*
 * Swaps on-screen prompts as an object tagged "Bus_Mesh_Col" passes through this trigger, but only
 * while this object is tagged "1".
 */
using UnityEngine;

public class Coll_1 : MonoBehaviour {

	public GameObject Acc_Pop;
	public GameObject Right_Pop;
	/// <summary>
	/// Entering hides Acc_Pop and shows Right_Pop; leaving hides Right_Pop and does not bring
	/// Acc_Pop back.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.tag == "Bus_Mesh_Col" && gameObject.tag=="1") {
			Acc_Pop.SetActive (false);
			Right_Pop.SetActive (true);
		}
	}
	void OnTriggerExit(Collider col){
		if (col.tag == "Bus_Mesh_Col" && gameObject.tag=="1") {
			Right_Pop.SetActive (false);
		}
	}
}
