/*
 * Runs one bus-route round. On Start it gathers the pickup stops named "parking_N" and the
 * drop-off points named "Des_N" from the scene, then activates one random pickup.
 * Assign_New_Bus_Station and Assign_New_Des_Station take turns: each hides the other set and picks
 * an index different from the previous one. The intro, pause and empty-fuel panels freeze play
 * with Time.timeScale = 0, and the matching buttons restore it to 1. Sounds are stopped and
 * restarted around those panels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Game_Controller : MonoBehaviour {

	/// <summary>
	/// Fuel-refill video panel, opened by Watch_Video_Menu and closed only after a video reports it
	/// was shown.
	/// </summary>
	public GameObject Watch_Vedios_Menu;
	/// <summary>
	/// Each count must match the scene objects parking_1..parking_N and Des_1..Des_N. The Get_*
	/// methods fill the arrays by those names, and later loops call methods on every entry.
	/// </summary>
	public int BusStationLength;
	public int DesStationLength;

	GameObject[] Bus_Stations;
	GameObject[] Des_Stations;

	/// <summary>
	/// Index of the previously chosen station. It starts at -1, so the first random draw is never
	/// rejected.
	/// </summary>
	private int last_Bus_Station;
	private int last_Des_Station;

	/// <summary>
	/// Holds "Pause" or "Fuel_Empty". ShowDialogue branches on it, so it must be set before that
	/// call.
	/// </summary>
	private string gameStatus;

	public static bool isFuelEmpty;

	public GameObject RCCCanvas;
	public GameObject PauseMenu;
	public GameObject headLigths;

	public static bool videoPlayed;
	public GameObject Intro_Menu;

	public void HeadLigths()
	{
		// Flips the flag on the car found in the scene, and the button sprite then mirrors the new
		// state.
		FindObjectOfType<RCCCarControllerV2>().headLightsOn = !FindObjectOfType<RCCCarControllerV2>().headLightsOn;

		if(FindObjectOfType<RCCCarControllerV2>().headLightsOn) {

			headLigths.GetComponent<Image>().sprite = Resources.Load<Sprite>("headlight-on");
		}
		else
		{
			headLigths.GetComponent<Image>().sprite = Resources.Load<Sprite>("headlight-off");
		}
	}

	public void Btn_Intro_Cross() {
		Intro_Menu.SetActive(false);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Waits 2 seconds of scaled time, then shows the intro and freezes time until Btn_Intro_Cross
	/// restores it.
	/// </summary>
	IEnumerator ShowIntro() {
		yield return new WaitForSeconds (2f);
		Intro_Menu.SetActive (true);
		Time.timeScale = 0f;
	}

	void Start () {

		FindObjectOfType<Bus_Collider> ().Stater ();
		videoPlayed = false;
		isFuelEmpty = false;
		// The arrays must exist before the Get_* calls fill them. Both must be filled before
		// Assign_New_Bus_Station, which deactivates every destination.
		Bus_Stations = new GameObject[BusStationLength];
		Des_Stations = new GameObject[DesStationLength];
		last_Bus_Station = -1;
		last_Des_Station = -1;
		Get_Bus_Stations();
		Get_Destinations();
		Assign_New_Bus_Station ();
		StartCoroutine (ShowIntro());
		ConsoliAds.Instance.HideBanner ();
	}

	public void Pause() {

		// GameObject.Find only returns active objects, so this hides the dialogue only when it is
		// currently showing.
		if( GameObject.Find("Hitting_Car_Dialogue") != null )
			GameObject.Find("Hitting_Car_Dialogue").SetActive (false);

		Intro_Menu.SetActive (false);

		if (GameObject.Find ("-50") != null)
			GameObject.Find ("-50").SetActive(false);

			// In tutorial mode, pausing is handed to GameControllerTraining instead of swapping
			// the canvases here.
			if (!Game_Manager.Instance.isTutorialOn) {
				gameStatus = "Pause";
				RCCCanvas.SetActive (false);
				PauseMenu.SetActive (true);
				ShowDialogue ();
			}
			else {
				gameStatus = "Pause";
				GameObject.Find ("TainingMode").GetComponent <GameControllerTraining> ().Pause ();
				ShowDialogue ();
			}
	}

	public void Fuel_Empty() {
		gameStatus = "Fuel_Empty";
		ShowDialogue ();
	}

	public void Btn_MainMenu () {

		Time.timeScale = 1f;
		// The fuel value is truncated to an int before it is saved, so 37.8 is stored as 37.
		PlayerPrefs.SetInt ("FUEL", (int)Fuel_Manager.fuelLeft);
		PlayerPrefs.Save ();
		Application.LoadLevel (0);
	}

	public void Btn_Replay() {
		Time.timeScale = 1f;
		// Reloading the scene runs Start again, which resets the static flags.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void Btn_Resume() {
		PauseMenu.SetActive (false);
		RCCCanvas.SetActive (true);
		Time.timeScale = 1f;
		PlayEngineSounds ();
	} 

	public void ShowDialogue() {


		if(gameStatus == "Pause") {
			StopEngineSounds ();

			Time.timeScale = 0f;
			
			// A missing REMOVE_ADS key reads as false, so the ad sequence runs unless the key was
			// saved as true.
			if (!PlayerPrefsX.GetBool ("REMOVE_ADS")) {

				ConsoliAds.Instance.ShowSequence (2);
			}
		}

		// Plays the empty-fuel alarm and opens the refill panel while time stays frozen.
		if (gameStatus == "Fuel_Empty") {
			GameObject.Find ("FuelEmpty").GetComponent<AudioSource> ().Play ();
			Watch_Video_Menu ();
			Time.timeScale = 0f;
		} 
	}

	void Get_Bus_Stations() {
		// Maps 1-based names to 0-based slots: at i=1, index 0 gets "parking_1". If no such object
		// exists, the slot stays null.
		for (int i=1; i<=BusStationLength; i++) {
			Bus_Stations[i-1] = GameObject.Find("parking_"+i);
		}
	}

	public void Assign_New_Bus_Station () {
		foreach (GameObject ds in Des_Stations)
			ds.SetActive (false);

		// The integer Random.Range excludes its upper bound, so the draw is 0..Length-1. The loop
		// redraws until the result differs from the last pick.
		int randomStation = Random.Range (0, BusStationLength);
		while (randomStation == last_Bus_Station) {
			randomStation = Random.Range (0, BusStationLength);
		}
		for (int i=0; i<BusStationLength; i++) {
			if (i != randomStation) {
				Bus_Stations [i].SetActive (false);
				// The last pick is recorded inside the not-chosen branch. With 3 stations and a
				// pick of 1, it is set to 1 while i=0.
				last_Bus_Station = randomStation;
			} else {
				Bus_Stations [i].SetActive (true);
				Bus_Stations [i].GetComponent<Stop_Passenger> ().Active_Passengers ();
			}
		}
	}

	void Get_Destinations() {
		for (int i=1; i<=DesStationLength; i++) {
			Des_Stations[i-1] = GameObject.Find("Des_"+i);
		}
	}

	/// <summary>
	/// Parking_Collider calls this after the passengers have boarded.
	/// </summary>
	public void Assign_New_Des_Station() {
		foreach (GameObject bs in Bus_Stations)
			bs.SetActive (false);

		int randomStation = Random.Range (0, DesStationLength);
		while (randomStation == last_Des_Station) {
			randomStation = Random.Range (0, DesStationLength);
		}
		for (int i=0; i<DesStationLength; i++) {
			if (i != randomStation) {
				Des_Stations [i].SetActive (false);
				last_Des_Station = randomStation;
			} else {
				Des_Stations [i].SetActive (true);
			}
		}
	}

	public void Watch_Video_To_Refill() {

		PlayEngineSounds ();
		// Tries the rewarded video first and falls back to the interstitial. Either one reporting
		// success counts as played.
		bool shown = ConsoliAds.Instance.ShowSupersonicRewardedVideo ();

		if (!shown) {
			
			bool success = ConsoliAds.Instance.ShowAdmobInterstitial ();

			if (success) {
				ConsoliAds.Instance.ShowSequence(3);
				videoPlayed = true;
			}
		} 

		if (shown) {			
			videoPlayed = true;
		}

		
		// On success it stops the alarm, resumes the background music, refills the fuel, closes
		// the panel and unfreezes time. It then clears the flag for the next empty tank. If no ad
		// was shown, the panel and the frozen time remain.
		if (videoPlayed) {
			GameObject.Find ("FuelEmpty").GetComponent<AudioSource> ().Stop ();
			GameObject.Find ("BG").GetComponent<AudioSource> ().Play ();

			GameObject.Find ("Fuel_Manager").GetComponent<Fuel_Manager> ().Refill ();
			Watch_Vedios_Menu.SetActive (false);
			Time.timeScale = 1f;
			videoPlayed = false;
		}

	}

	public void Watch_Video_Menu() {
		StopEngineSounds ();
		Watch_Vedios_Menu.SetActive (true);
	}

	public void StopEngineSounds () {

		if (GameObject.Find ("BG") != null)
			GameObject.Find ("BG").GetComponent<AudioSource> ().Stop ();


		if (GameObject.Find ("Engine Sound AudioSource") != null)
			GameObject.Find ("Engine Sound AudioSource").GetComponent<AudioSource> ().Stop ();

		if (GameObject.Find ("Skid Sound AudioSource") != null)
			GameObject.Find ("Skid Sound AudioSource").GetComponent<AudioSource> ().Stop ();
	}

	public void PlayEngineSounds () {

		if (GameObject.Find ("BG") != null)
			GameObject.Find ("BG").GetComponent<AudioSource> ().Play ();

		// The engine and skid sources restart only when they are not already playing, while BG is
		// told to play every time.
		if (GameObject.Find ("Engine Sound AudioSource") != null && !GameObject.Find ("Engine Sound AudioSource").GetComponent<AudioSource> ().isPlaying)
			GameObject.Find ("Engine Sound AudioSource").GetComponent<AudioSource> ().Play ();

		if (GameObject.Find ("Skid Sound AudioSource") != null && !GameObject.Find ("Skid Sound AudioSource").GetComponent<AudioSource> ().isPlaying)
			GameObject.Find ("Skid Sound AudioSource").GetComponent<AudioSource> ().Play ();
	}
}
