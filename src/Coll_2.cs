/*
 * Shows Right_Pop while an object tagged "Bus_Mesh_Col" is inside this trigger and hides it on
 * exit, acting only while this object is tagged "2".
 */
using UnityEngine;

public class Coll_2 : MonoBehaviour {

	public GameObject Right_Pop;

	void OnTriggerEnter(Collider col){
		if (col.tag == "Bus_Mesh_Col" && gameObject.tag=="2") {
			Right_Pop.SetActive (true);
		}
	}
	void OnTriggerExit(Collider col){
		if (col.tag == "Bus_Mesh_Col" && gameObject.tag=="2") {
			Right_Pop.SetActive (false);
		}
	}
}
