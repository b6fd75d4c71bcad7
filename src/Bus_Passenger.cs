/*
 * Activates the first count passengers; a count above the array length throws.
 */
using UnityEngine;

public class Bus_Passenger : MonoBehaviour {

	public GameObject[] passengers;

	public void Set_Paseenger_Active(int count){
		for (int i = 0; i < count; i++) {
			passengers [i].SetActive (true);
		}
	}
}
