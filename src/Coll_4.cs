/*
 * Shows Left_Pop while an object tagged "Bus_Mesh_Col" is inside this trigger and hides it on
 * exit, acting only while this object is tagged "4".
 */
using UnityEngine;

public class Coll_4 : MonoBehaviour {

	public GameObject Left_Pop;
	void OnTriggerEnter(Collider col){
		if (col.tag == "Bus_Mesh_Col" && gameObject.tag=="4") {
			Left_Pop.SetActive (true);
		}
	}
	void OnTriggerExit(Collider col){
		if (col.tag == "Bus_Mesh_Col" && gameObject.tag=="4") {
			Left_Pop.SetActive (false);
		}
	}
}
