using UnityEngine;

public class Fuel_Manager : MonoBehaviour {

	public static float fuelLeft;
	public float Burn_Rate;

	void Start(){
		fuelLeft = PlayerPrefs.GetInt ("FUEL");
	}

	/// <summary>
	/// Burns with scaled time, so a frozen game burns nothing. An empty tank tells Game_Controller once.
	/// </summary>
	void Update(){
		if (Game_Controller.isFuelEmpty)
			return;
		fuelLeft -= Burn_Rate * Time.deltaTime;
		if (fuelLeft <= 0) {
			fuelLeft = 0;
			Game_Controller.isFuelEmpty = true;
			GameObject.Find ("Game_Controller").GetComponent<Game_Controller> ().Fuel_Empty ();
		}
	}

	public void Refill(){
		fuelLeft = 100;
		Game_Controller.isFuelEmpty = false;
	}
}
