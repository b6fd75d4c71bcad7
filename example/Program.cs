// The engine's part and no more: builds each scene from the project's classes as the engine would
// load it, runs frames, and plays one short session as a player would, only through the scripts'
// own handlers and the trigger messages that the engine's physics would send.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The tests call Make, Play, Park and Active directly, so a change to how these build or run
/// scenes changes what the tests see.
/// </summary>
public static class Program {

	// The first object of the scene built last; once Find no longer sees it, a level was loaded.
	static GameObject Scene_Root;

	/// <summary>
	/// GameObject's constructor adds the object to the current scene list, so everything made here
	/// belongs to the level being built; a child takes only the parent's transform, and its
	/// activeInHierarchy then follows the parent's, which keeps the passengers under an inactive
	/// Pick_Point hidden from Find.
	/// </summary>
	public static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		GameObject g = new GameObject (name);
		g.tag = tag;
		if (parent != null)
			g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// The numbers match Application.loadedLevel; each branch replaces Scene_Root, which
	/// Build_Loaded_Level checks to tell whether this scene still stands.
	/// </summary>
	public static void Build (int level) {
		if (level == 0)
			Main_Menu ();
		if (level == 1)
			Level_Select ();
		if (level == 2)
			Round ();
	}

	public static void Main_Menu () {
		Scene_Root = Make ("Main_Menu");
		Scene_Root.AddComponent<LockIAP> ();
		// The order matters: the tests buy the first id to remove ads and the second to show that
		// it leaves them on.
		Scene_Root.AddComponent<SoomlaFoo> ().purchaseIDs = new string[] { "no_ads", "cold_track" };
	}

	public static void Level_Select () {
		Scene_Root = Make ("Level_Select");
		Scene_Root.AddComponent<AudioSource> ();
		Scene_Root.AddComponent<Btn_LevelSelect> ().LoadingScreen = Make ("LoadingScreen", null, false);
		// Main and the tests read Find ("lock") returning null as career being open.
		Make ("lock");
	}

	// Scene 2, the same for career and training.
	public static void Round () {
		// The root is named Game_Controller because Dest_Collider and Fuel_Manager reach the round
		// with GameObject.Find ("Game_Controller").
		Scene_Root = Make ("Game_Controller");
		Game_Controller round = Scene_Root.AddComponent<Game_Controller> ();
		round.Watch_Vedios_Menu = Make ("Watch_Vedios_Menu", null, false);
		round.RCCCanvas = Make ("RCCCanvas");
		round.PauseMenu = Make ("PauseMenu", null, false);
		round.Intro_Menu = Make ("Intro_Menu", null, false);
		round.headLigths = Make ("HeadLights");
		round.headLigths.AddComponent<Image> ();
		// Both lengths match the three parking_ and Des_ objects built below, and Active scans
		// exactly 1 to 3.
		round.BusStationLength = 3;
		round.DesStationLength = 3;
		for (int i = 1; i <= 3; i++) {
			GameObject stop = Make ("parking_" + i);
			stop.AddComponent<Parking_Collider> ();
			stop.AddComponent<Stop_Passenger> ().passengers = new List<GameObject> { Passenger (stop, false), Passenger (stop, false) };
			Make ("Des_" + i).AddComponent<Dest_Collider> ();
		}

		// Dest_Collider reacts only to a collider tagged Player.
		GameObject bus = Make ("Bus", null, true, "Player");
		bus.AddComponent<Rigidbody> ();
		// Park sends this Collider as the trigger argument, and Dest_Collider reads the
		// Rigidbody's velocity through it.
		bus.AddComponent<Collider> ();
		bus.AddComponent<RCCCarControllerV2> ();
		// A test checks that a boarding passenger's NavMeshAgent heads to this Door position.
		Make ("Door", bus).transform.position = new Vector3 (1f, 0f, 2f);
		bus.AddComponent<Bus_Passenger> ().passengers = new GameObject[] { Passenger (bus, false), Passenger (bus, false) };
		Bus_Collider hits = bus.AddComponent<Bus_Collider> ();
		hits.Hitting_Car_Dialogue = Make ("Hitting_Car_Dialogue");
		hits.Minus_50 = Make ("-50");
		// The hint test shows the hints answer this child's collider and not the bus's own.
		Make ("Bus_Mesh", bus, true, "Bus_Mesh_Col").AddComponent<Collider> ();

		// With 100, a first launch's 1000 coins become the 1100 a career test expects after
		// boarding.
		Make ("Coins_Manager").AddComponent<Coins_Manager> ().Reward = 100;
		// Fuel_Manager burns Burn_Rate times deltaTime, so a 0.1 s frame burns 0.05 and 100 fuel
		// lasts 200 s of running time.
		Make ("Fuel_Manager").AddComponent<Fuel_Manager> ().Burn_Rate = 0.5f;
		Make ("Demage_Manager").AddComponent<Demage_Manager> ().Repair_Menu = Make ("Repair_Menu", null, false);
		// The tests and scripts find these by name, as BG and FuelEmpty.
		foreach (string sound in new string[] { "BG", "FuelEmpty", "LevelCom" })
			Make (sound).AddComponent<AudioSource> ();

		GameControllerTraining training = Make ("TainingMode").AddComponent<GameControllerTraining> ();
		training.Pick_Point = Make ("Pick_Point", null, false);
		training.Pick_Point.AddComponent<Tut_Parking_Collider> ();
		// Active themselves but hidden while Pick_Point is inactive.
		Passenger (training.Pick_Point, true);
		Passenger (training.Pick_Point, true);
		training.Drop_Point = Make ("Drop_Point", null, false);
		training.Drop_Point.AddComponent<Tut_Dest_Collider> ();
		// A test checks that a dropped-off rider's NavMeshAgent heads here.
		Make ("People_Point", training.Drop_Point).transform.position = new Vector3 (5f, 0f, 5f);
		training.Dialouge_1 = Make ("Dialouge_1");
		training.Dialouge_2 = Make ("Dialouge_2", null, false);
		training.Dialouge_3 = Make ("Dialouge_3", null, false);
		training.pauseMenu = Make ("Training_PauseMenu", null, false);
		training.CompletionMenu = Make ("CompletionMenu", null, false);
		training.Btn_Fuel = Make ("Btn_Fuel");
		training.Btn_Fuel.AddComponent<Animator> ();
		Make ("Help", training.Btn_Fuel, false).AddComponent<Animator> ().enabled = false;
		training.Acc_Pop = Make ("Acc_Pop");
		training.Rev_Pop = Make ("Rev_Pop", null, false);
		training.Brake_Pop = Make ("Brake_Pop", null, false);
		training.Right_Pop = Make ("Right_Pop", null, false);
		training.Left_Pop = Make ("Left_Pop", null, false);

		Tutorial_Manager tutorial = Make ("Tutorial_Manager").AddComponent<Tutorial_Manager> ();
		tutorial.task_Btns = new GameObject[3];
		tutorial.task_tut = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			tutorial.task_Btns [i] = Make ("Task_Btn_" + (i + 1));
			// Buttons start unusable and Btn_Tut disabled, so Btn_Next_Task does nothing until a
			// task's button is turned on.
			tutorial.task_Btns [i].AddComponent<Button> ().interactable = false;
			tutorial.task_Btns [i].AddComponent<Btn_Tut> ().enabled = false;
			tutorial.task_tut [i] = Make ("Task_" + (i + 1), null, false);
		}
		tutorial.simple_tut = new GameObject[] { Make ("Tip_1"), Make ("Tip_2") };

		// The tags 1, 2, 4 and 5 are set on the hint objects as the engine's scene would carry
		// them.
		Coll_1 hint_1 = Make ("Hint_1", null, true, "1").AddComponent<Coll_1> ();
		hint_1.Acc_Pop = training.Acc_Pop;
		hint_1.Right_Pop = training.Right_Pop;
		Make ("Hint_2", null, true, "2").AddComponent<Coll_2> ().Right_Pop = training.Right_Pop;
		Make ("Hint_4", null, true, "4").AddComponent<Coll_4> ().Left_Pop = training.Left_Pop;
		Make ("Hint_5", null, true, "5").AddComponent<Coll_5> ();

		GameObject pedestrian = Make ("Pedestrian");
		pedestrian.AddComponent<Rigidbody> ();
		pedestrian.AddComponent<Animator> ();
		pedestrian.AddComponent<TSTrafficAI> ();
		pedestrian.AddComponent<PedestrianController> ();

		GameObject car = Make ("Traffic_Car");
		car.AddComponent<Collider> ();
		car.AddComponent<TSTrafficAI> ();
		TSAntiRollBar bar = car.AddComponent<TSAntiRollBar> ();
		bar.wheel1 = Make ("Wheel_L", car).AddComponent<TSSimpleCar_Wheel> ();
		bar.wheel2 = Make ("Wheel_R", car).AddComponent<TSSimpleCar_Wheel> ();
	}

	static GameObject Passenger (GameObject parent, bool active) {
		GameObject passenger = Make ("Passenger", parent, active, "Passenger");
		passenger.AddComponent<Animation> ();
		passenger.AddComponent<NavMeshAgent> ();
		passenger.AddComponent<Nav_Agent_Target> ();
		return passenger;
	}

	// Runs frames of a tenth of a second, building each scene that a script loads.
	public static void Play (float seconds) {
		// Rounds seconds times ten into a frame count, so Play (2.2f) runs 22 frames and Play
		// (0.1f) one; the build before each frame puts up a level loaded in the previous one
		// before its scripts get Start.
		for (int frame = 0; frame < Math.Round (seconds * 10); frame++) {
			Build_Loaded_Level ();
			Time.Frame (0.1f);
		}
		// Builds a level loaded in the last frame so callers find its objects at once; its Start
		// runs only in the next frame.
		Build_Loaded_Level ();
	}

	static void Build_Loaded_Level () {
		// After LoadLevel the scene list is new, so Find cannot return the old root and the loaded
		// level is built; the root must stay active, since Find also misses an inactive one and
		// the scene would be built again.
		if (Scene_Root != null && GameObject.Find (Scene_Root.name) == Scene_Root)
			return;
		Build (Application.loadedLevel);
		Console.WriteLine ("Level " + Application.loadedLevel + " loaded");
	}

	// The bus comes to a stop inside a trigger, as the engine's physics would report it.
	public static void Park (GameObject trigger) {
		// Zero velocity passes Dest_Collider's below-0.1 check; Enter comes first because
		// Dest_Collider resets its once-per-visit flag there and acts only on Stay.
		Collider bus = GameObject.Find ("Bus").GetComponent<Collider> ();
		bus.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		trigger.SendMessage ("OnTriggerEnter", bus);
		trigger.SendMessage ("OnTriggerStay", bus);
	}

	// The active one of parking_1..3 or Des_1..3.
	public static GameObject Active (string station) {
		// Find skips inactive objects, so this is the first of station1 to station3 that is shown,
		// or null when none is; parking_2 alone active gives parking_2.
		return Enumerable.Range (1, 3).Select (i => GameObject.Find (station + i)).FirstOrDefault (g => g != null);
	}

	static void Main () {
		// loadedLevel starts at 0, so this builds the main menu and runs its Start.
		Play (0.1f);
		Console.WriteLine ("Main menu: tutorial " + (Game_Manager.Instance.isTutorialOn ? "on, a first launch" : "off, a later launch")
			+ "; coins " + PlayerPrefs.GetInt ("COINS") + ", fuel " + PlayerPrefs.GetInt ("FUEL"));
		// The menu's play button loads the level select; no script of the project does that.
		Application.LoadLevel (1);
		Play (0.1f);
		Console.WriteLine ("Level select: career " + (GameObject.Find ("lock") == null ? "open" : "locked"));

		Object.FindObjectOfType<Btn_LevelSelect> ().TraningMode ();
		// 22 frames; the tests show the intro menu is up by then with time frozen.
		Play (2.2f);
		Object.FindObjectOfType<Game_Controller> ().Btn_Intro_Cross ();
		GameControllerTraining training = Object.FindObjectOfType<GameControllerTraining> ();
		training.Continue1 ();
		Park (training.Pick_Point);
		// A test finds the picked-up passengers gone 3.1 s after parking.
		Play (3.2f);
		Console.WriteLine ("Training: picked up, drop-off dialogue " + training.Dialouge_2.activeSelf);
		training.Continue2 ();
		Park (training.Drop_Point);
		Play (4.2f);
		Console.WriteLine ("Training: dropped off, fuel dialogue " + training.Dialouge_3.activeSelf);
		training.Continue3 ();
		// Presses the buttons in index order, as the training test does.
		foreach (GameObject task in Object.FindObjectOfType<Tutorial_Manager> ().task_Btns)
			task.GetComponent<Btn_Tut> ().Btn_Next_Task ();
		// The training test sees the tips after 2.2 s and the completion menu after another 11.2
		// s.
		Play (13.2f);
		Console.WriteLine ("Training complete " + PlayerPrefsX.GetBool ("IS_TRAINING_COMPLETE") + ", completion menu " + training.CompletionMenu.activeSelf);

		training.Play_Game ();
		Play (2.2f);
		// Found again because the load made a new Game_Controller.
		Game_Controller round = Object.FindObjectOfType<Game_Controller> ();
		round.Btn_Intro_Cross ();
		Console.WriteLine ("Career: stop " + Active ("parking_").name + ", coins " + PlayerPrefs.GetInt ("COINS"));
		Park (Active ("parking_"));
		Play (3.2f);
		Console.WriteLine ("Career: boarded, coins " + PlayerPrefs.GetInt ("COINS") + ", destination " + Active ("Des_").name);
		Park (Active ("Des_"));
		Play (0.1f);
		Console.WriteLine ("Career: dropped off, new stop " + Active ("parking_").name + ", fuel " + Fuel_Manager.fuelLeft);
		// A test shows this stores the fuel as a whole number and loads level 0.
		round.Btn_MainMenu ();
		Play (0.1f);
		Console.WriteLine ("Fuel saved " + PlayerPrefs.GetInt ("FUEL"));
		// The engine saves the prefs when the game quits.
		PlayerPrefs.Save ();
	}
}
