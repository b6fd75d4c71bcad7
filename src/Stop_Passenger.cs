/*
 * Activates every GameObject in the passengers list when Active_Passengers is called; an empty
 * list does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
public class Stop_Passenger : MonoBehaviour {

	public List<GameObject> passengers;

	public void Active_Passengers(){
		foreach (GameObject p in passengers) {
			p.SetActive (true);
		}
	}
}
