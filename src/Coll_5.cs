/*
 * Logs "Park" when an object tagged "Bus_Mesh_Col" enters this trigger while this object is tagged
 * "5".
 */
using UnityEngine;

public class Coll_5 : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		if (col.tag == "Bus_Mesh_Col" && gameObject.tag=="5") {
			Debug.Log ("Park");
		}
	}
}
