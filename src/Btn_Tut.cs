using UnityEngine;

public class Btn_Tut : MonoBehaviour {

	/// <summary>
	/// The task button's click; only the current task's button is enabled.
	/// </summary>
	public void Btn_Next_Task(){
		if (enabled) {
			FindObjectOfType<Tutorial_Manager> ().ShowNextTask ();
		}
	}
}
