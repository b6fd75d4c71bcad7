/*
 * Drives the game only as the host does: each test begins with no prefs and time running, loads
 * levels through Application.LoadLevel and Program.Play, then presses scripts' handlers and sends
 * trigger messages, checking what is active, the prefs and the time scale. Round loads the main
 * menu first so the prefs are seeded as on a first launch, then builds scene 2 as training or
 * career. Log catches the console, where Debug.Log and the ConsoliAds class write, to tell which
 * ad calls were made. The engine classes keep their state in static fields, so the tests depend on
 * running one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Soomla;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static and shared, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Game_Tests {

	// Each test starts as a fresh install does: no prefs, time running.
	public Game_Tests () {
		// With the prefs empty, Load (0) behaves as a first launch; the file is written only on
		// Save, so this clears memory only.
		PlayerPrefs.DeleteAll ();
		// A test that ends with the game paused would otherwise freeze the next one's frames.
		Time.timeScale = 1f;
	}

	// Loads a level as the scripts do, and lets the example host build it and start it.
	static void Load (int level) {
		Application.LoadLevel (level);
		// Builds the level and runs one frame, so each script's Start has run.
		Program.Play (0.1f);
	}

	// A round after a first launch; training or career.
	static Game_Controller Round (bool training) {
		Load (0);
		// Set between the loads so that scene 2 is built as training or career.
		Game_Manager.Instance.isTutorialOn = training;
		Load (2);
		return Object.FindObjectOfType<Game_Controller> ();
	}

	// What the scripts logged while acting, the stand-in ad plug-in's lines among it.
	static string Log (Action act) {
		// Debug.Log writes through Console, so swapping Console.Out catches the scripts' log lines
		// too.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		act ();
		Console.SetOut (console);
		return log.ToString ();
	}

	/// <summary>
	/// Looked up on each use because every load makes a new bus.
	/// </summary>
	static GameObject Bus { get { return GameObject.Find ("Bus"); } }

	[Fact]
	public void First_Launch_Seeds_The_Prefs_And_A_Later_One_Keeps_Them () {
		Load (0);
		Assert.True (Game_Manager.Instance.isTutorialOn);
		Assert.Equal (1000, PlayerPrefs.GetInt ("COINS"));
		Assert.Equal (100, PlayerPrefs.GetInt ("FUEL"));
		// Reading false with a default of true shows the key was written, not missing.
		Assert.False (PlayerPrefsX.GetBool ("REMOVE_ADS", true));
		Assert.False (PlayerPrefsX.GetBool ("IS_TRAINING_COMPLETE", true));
		PlayerPrefs.SetInt ("COINS", 5);
		// The prefs now exist, so this reads as a later launch and keeps the 5 coins.
		Load (0);
		Assert.False (Game_Manager.Instance.isTutorialOn);
		Assert.Equal (5, PlayerPrefs.GetInt ("COINS"));
	}

	[Fact]
	public void Buying_The_First_Id_Removes_The_Ads () {
		Load (0);
		Assert.Equal (new string[] { "no_ads", "cold_track" }, SoomlaTest.goods.Select (g => g.ItemId));
		// The store here never buys, so the purchase event is fired by hand.
		StoreEvents.OnMarketPurchase (SoomlaTest.goods [0], "", new Dictionary<string, string> ());
		Assert.True (PlayerPrefsX.GetBool ("REMOVE_ADS"));
		// The level select logs no ad sequence once ads are removed.
		Assert.DoesNotContain ("Ad sequence", Log (() => Load (1)));
	}

	[Fact]
	public void Buying_The_Second_Id_Leaves_The_Ads_On () {
		Load (0);
		StoreEvents.OnMarketPurchase (SoomlaTest.goods [1], "", new Dictionary<string, string> ());
		Assert.False (PlayerPrefsX.GetBool ("REMOVE_ADS"));
	}

	[Fact]
	public void Level_Select_Opens_Career_Once_Training_Is_Complete () {
		Load (0);
		PlayerPrefsX.SetBool ("IS_TRAINING_COMPLETE", true);
		Assert.Contains ("Ad sequence 1", Log (() => Load (1)));
		Assert.Null (GameObject.Find ("lock"));
		// The buttons only change loadedLevel; Load (1) builds the level select again before each
		// next button.
		Object.FindObjectOfType<Btn_LevelSelect> ().CareerMode ();
		Assert.Equal (2, Application.loadedLevel);
		Load (1);
		Object.FindObjectOfType<Btn_LevelSelect> ().TraningMode ();
		Assert.True (Game_Manager.Instance.isTutorialOn);
		Assert.Equal (2, Application.loadedLevel);
		Load (1);
		Object.FindObjectOfType<Btn_LevelSelect> ().Back ();
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void Career_Stays_Locked_Before_Training () {
		Load (0);
		Load (1);
		Object.FindObjectOfType<Btn_LevelSelect> ().CareerMode ();
		// Career stays at level 1 while training is not complete.
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotNull (GameObject.Find ("lock"));
	}

	[Fact]
	public void Career_Round_Boards_Pays_And_Alternates_Stop_And_Destination () {
		Game_Controller round = Round (false);
		// 22 frames put up the intro menu, which freezes time until its cross is pressed.
		Program.Play (2.2f);
		Assert.True (round.Intro_Menu.activeSelf);
		Assert.Equal (0f, Time.timeScale);
		round.Btn_Intro_Cross ();
		Assert.Equal (1f, Time.timeScale);
		GameObject stop = Program.Active ("parking_");
		GameObject passenger = stop.GetComponent<Stop_Passenger> ().passengers [0];
		Assert.True (passenger.activeSelf);
		Program.Park (stop);
		// Parking starts the passenger's walk clip toward the door and stops the bus's controls.
		Assert.True (passenger.GetComponent<Animation> ().IsPlaying ("Take 001"));
		Assert.Equal (Bus.transform.FindChild ("Door").position, passenger.GetComponent<NavMeshAgent> ().destination);
		Assert.False (Bus.GetComponent<RCCCarControllerV2> ().enabled);
		// 31 frames of 0.1 s finish boarding: passenger hidden, controls back, and 1000 plus the
		// 100 reward in coins.
		Program.Play (3.1f);
		Assert.False (passenger.activeSelf);
		Assert.True (Bus.GetComponent<RCCCarControllerV2> ().enabled);
		Assert.Equal (1100, PlayerPrefs.GetInt ("COINS"));
		// While passengers ride, no stop is shown, only a destination.
		Assert.Null (Program.Active ("parking_"));
		Program.Park (Program.Active ("Des_"));
		Assert.Null (Program.Active ("Des_"));
		Assert.NotEqual (stop, Program.Active ("parking_"));
	}

	[Fact]
	public void A_New_Stop_Or_Destination_Is_Never_The_Last_One () {
		Game_Controller round = Round (false);
		// The picks are random, so one pass could pass by chance; twenty make a repeat far more
		// likely to show.
		for (int i = 0; i < 20; i++) {
			GameObject stop = Program.Active ("parking_");
			round.Assign_New_Des_Station ();
			GameObject destination = Program.Active ("Des_");
			round.Assign_New_Bus_Station ();
			Assert.NotEqual (stop, Program.Active ("parking_"));
			round.Assign_New_Des_Station ();
			Assert.NotEqual (destination, Program.Active ("Des_"));
			round.Assign_New_Bus_Station ();
		}
	}

	[Fact]
	public void Stations_Wait_For_A_Still_Bus_Once_Per_Visit () {
		Game_Controller round = Round (false);
		Program.Play (2.2f);
		round.Btn_Intro_Cross ();
		GameObject stop = Program.Active ("parking_");
		Collider bus = Bus.GetComponent<Collider> ();
		// A speed of exactly 0.1 is not below 0.1, so the stop ignores the bus.
		Bus.GetComponent<Rigidbody> ().velocity = new Vector3 (0f, 0f, 0.1f);
		stop.SendMessage ("OnTriggerEnter", bus);
		stop.SendMessage ("OnTriggerStay", bus);
		Assert.True (Bus.GetComponent<RCCCarControllerV2> ().enabled);
		Program.Park (stop);
		Assert.False (Bus.GetComponent<RCCCarControllerV2> ().enabled);
		Bus.GetComponent<RCCCarControllerV2> ().enabled = true;
		// A second Stay within the same visit does nothing, as the controls stay on.
		stop.SendMessage ("OnTriggerStay", bus);
		Assert.True (Bus.GetComponent<RCCCarControllerV2> ().enabled);

		Program.Play (3.1f);
		GameObject destination = Program.Active ("Des_");
		Program.Park (destination);
		GameObject next = Program.Active ("parking_");
		// Dest_Collider's flag is set after the first Stay, so another one keeps the stop it
		// assigned.
		destination.SendMessage ("OnTriggerStay", bus);
		Assert.Equal (next, Program.Active ("parking_"));
	}

	[Fact]
	public void Pause_Freezes_The_Round_And_Its_Buttons_Leave_It () {
		Game_Controller round = Round (false);
		// Shown first so the test can see Pause hide it.
		Bus.GetComponent<Bus_Collider> ().Hitting_Car_Dialogue.SetActive (true);
		GameObject.Find ("BG").GetComponent<AudioSource> ().Play ();
		Assert.Contains ("Ad sequence 2", Log (round.Pause));
		Assert.Null (GameObject.Find ("Hitting_Car_Dialogue"));
		Assert.True (round.PauseMenu.activeSelf);
		Assert.False (round.RCCCanvas.activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.False (GameObject.Find ("BG").GetComponent<AudioSource> ().isPlaying);
		round.Btn_Resume ();
		Assert.False (round.PauseMenu.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (GameObject.Find ("BG").GetComponent<AudioSource> ().isPlaying);
		// Reloads the round, so the next frame's Game_Controller is a new one.
		round.Btn_Replay ();
		Program.Play (0.1f);
		Assert.NotSame (round, Object.FindObjectOfType<Game_Controller> ());
		// 37.8 is stored as 37, the fraction dropped.
		Fuel_Manager.fuelLeft = 37.8f;
		Object.FindObjectOfType<Game_Controller> ().Btn_MainMenu ();
		Assert.Equal (37, PlayerPrefs.GetInt ("FUEL"));
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void Pause_In_Training_Opens_The_Training_Menu_And_Its_Buttons_Leave_It () {
		Game_Controller round = Round (true);
		GameControllerTraining training = Object.FindObjectOfType<GameControllerTraining> ();
		// In training, Pause opens the training pause menu and not the round's.
		round.Pause ();
		Assert.True (training.pauseMenu.activeSelf);
		Assert.False (round.PauseMenu.activeSelf);
		training.Btn_Resume ();
		Assert.False (training.pauseMenu.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		round.Pause ();
		training.Btn_MainMenu_Tut ();
		// Leaving for the menu from pause puts time back to running.
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void Headlights_Flip_With_Their_Sprite () {
		Game_Controller round = Round (false);
		// Resources.Load here gives a sprite only when Resources/headlight-on.png and
		// headlight-off.png lie beside the program, so the sprite checks need those files.
		round.HeadLigths ();
		Assert.True (Bus.GetComponent<RCCCarControllerV2> ().headLightsOn);
		Assert.Equal ("headlight-on", round.headLigths.GetComponent<Image> ().sprite.name);
		round.HeadLigths ();
		Assert.False (Bus.GetComponent<RCCCarControllerV2> ().headLightsOn);
		Assert.Equal ("headlight-off", round.headLigths.GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void An_Empty_Tank_Opens_The_Refill_Menu_And_The_Video_Refills_It () {
		Game_Controller round = Round (false);
		// Ten frames burn 10 × 0.05 = 0.5 fuel.
		Program.Play (1f);
		Assert.True (Fuel_Manager.fuelLeft < 100f);
		// One more frame burns 0.05, taking 0.01 to or below zero, so the tank empties, fuelLeft
		// is clamped to 0 and Game_Controller hears of it once.
		Fuel_Manager.fuelLeft = 0.01f;
		Program.Play (0.1f);
		Assert.True (Game_Controller.isFuelEmpty);
		Assert.True (round.Watch_Vedios_Menu.activeSelf);
		Assert.True (GameObject.Find ("FuelEmpty").GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (0f, Time.timeScale);
		// ConsoliAds reports each video as shown, so the refill goes through.
		round.Watch_Video_To_Refill ();
		Assert.False (round.Watch_Vedios_Menu.activeSelf);
		Assert.False (GameObject.Find ("FuelEmpty").GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (100f, Fuel_Manager.fuelLeft);
		Assert.False (Game_Controller.isFuelEmpty);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void Crashes_Cost_Coins_And_The_Tenth_Opens_The_Repair_Menu () {
		Round (false);
		Collider car = GameObject.Find ("Traffic_Car").GetComponent<Collider> ();
		GameObject repair = Object.FindObjectOfType<Demage_Manager> ().Repair_Menu;
		// Nine hits cost 450 coins and keep the repair menu shut; the tenth opens it.
		for (int hit = 1; hit <= 9; hit++)
			Bus.SendMessage ("OnTriggerEnter", car);
		Assert.NotNull (GameObject.Find ("Hitting_Car_Dialogue"));
		Assert.NotNull (GameObject.Find ("-50"));
		Assert.Equal (1000 - 9 * 50, PlayerPrefs.GetInt ("COINS"));
		Assert.False (repair.activeSelf);
		Bus.SendMessage ("OnTriggerEnter", car);
		Assert.True (repair.activeSelf);
	}

	[Fact]
	public void Training_Runs_Its_Tasks_And_Dialogues_To_Completion () {
		Game_Controller round = Round (true);
		Program.Play (2.2f);
		round.Btn_Intro_Cross ();
		GameControllerTraining training = Object.FindObjectOfType<GameControllerTraining> ();
		training.Continue1 ();
		Program.Park (training.Pick_Point);
		// 31 frames finish the pick-up and show the drop-off dialogue and point.
		Program.Play (3.1f);
		Assert.True (training.Dialouge_2.activeSelf);
		Assert.True (training.Drop_Point.activeSelf);
		training.Continue2 ();
		Program.Park (training.Drop_Point);
		GameObject rider = Bus.GetComponent<Bus_Passenger> ().passengers [0];
		Assert.True (rider.activeSelf);
		// 41 frames finish the drop-off: the rider walks to People_Point, is hidden, and the fuel
		// dialogue comes up.
		Program.Play (4.1f);
		Assert.Equal (training.Drop_Point.transform.FindChild ("People_Point").position, rider.GetComponent<NavMeshAgent> ().destination);
		Assert.False (rider.activeSelf);
		Assert.True (training.Dialouge_3.activeSelf);
		training.Continue3 ();
		Assert.True (training.Btn_Fuel.GetComponent<Animator> ().GetBool ("FuelWarning"));
		Assert.NotNull (GameObject.Find ("Help"));

		Tutorial_Manager tutorial = Object.FindObjectOfType<Tutorial_Manager> ();
		// No tip shows until the tasks are pressed.
		Assert.Null (GameObject.Find ("Tip_1"));
		foreach (GameObject task in tutorial.task_Btns) {
			Assert.True (task.GetComponent<Button> ().interactable);
			task.GetComponent<Btn_Tut> ().Btn_Next_Task ();
		}
		Program.Play (2.2f);
		Assert.NotNull (GameObject.Find ("Tip_1"));
		Program.Play (11.2f);
		Assert.True (training.CompletionMenu.activeSelf);
		Assert.True (PlayerPrefsX.GetBool ("IS_TRAINING_COMPLETE"));
		training.Play_Game ();
		Assert.False (Game_Manager.Instance.isTutorialOn);
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void Only_The_Current_Task_Button_Moves_The_Tutorial_On () {
		Round (true);
		GameObject[] tasks = Object.FindObjectOfType<Tutorial_Manager> ().task_tut;
		GameObject[] buttons = Object.FindObjectOfType<Tutorial_Manager> ().task_Btns;
		// The second button is not yet enabled, so nothing moves on.
		buttons [1].GetComponent<Btn_Tut> ().Btn_Next_Task ();
		Assert.True (tasks [0].activeSelf);
		Assert.False (tasks [1].activeSelf);
		buttons [0].GetComponent<Btn_Tut> ().Btn_Next_Task ();
		Assert.False (tasks [0].activeSelf);
		Assert.True (tasks [1].activeSelf);
	}

	[Fact]
	public void Hints_Follow_The_Bus_Mesh_In_And_Out () {
		Round (false);
		Collider mesh = GameObject.Find ("Bus_Mesh").GetComponent<Collider> ();
		GameControllerTraining popups = Object.FindObjectOfType<GameControllerTraining> ();
		// The bus's own collider lacks the Bus_Mesh_Col tag, so the hint ignores it.
		GameObject.Find ("Hint_1").SendMessage ("OnTriggerEnter", Bus.GetComponent<Collider> ());
		Assert.False (popups.Right_Pop.activeSelf);
		GameObject.Find ("Hint_1").SendMessage ("OnTriggerEnter", mesh);
		Assert.False (popups.Acc_Pop.activeSelf);
		Assert.True (popups.Right_Pop.activeSelf);
		GameObject.Find ("Hint_1").SendMessage ("OnTriggerExit", mesh);
		Assert.False (popups.Right_Pop.activeSelf);
		GameObject.Find ("Hint_2").SendMessage ("OnTriggerEnter", mesh);
		Assert.True (popups.Right_Pop.activeSelf);
		GameObject.Find ("Hint_2").SendMessage ("OnTriggerExit", mesh);
		Assert.False (popups.Right_Pop.activeSelf);
		GameObject.Find ("Hint_4").SendMessage ("OnTriggerEnter", mesh);
		Assert.True (popups.Left_Pop.activeSelf);
		GameObject.Find ("Hint_4").SendMessage ("OnTriggerExit", mesh);
		Assert.False (popups.Left_Pop.activeSelf);
	}

	[Fact]
	public void Pedestrians_Animate_From_The_Traffic_AI () {
		Round (false);
		GameObject pedestrian = GameObject.Find ("Pedestrian");
		// The traffic AI's delegates are called by hand as its system would: steering 0.5, brake
		// 0.25, throttle 1.
		pedestrian.GetComponent<TSTrafficAI> ().OnUpdateAI (0.5f, 0.25f, 1f, false);
		pedestrian.GetComponent<Rigidbody> ().velocity = new Vector3 (0f, 0f, 2f);
		Program.Play (0.1f);
		Assert.Equal (0.75f, pedestrian.GetComponent<Animator> ().GetFloat ("Speed"));
		Assert.Equal (22.5f, pedestrian.GetComponent<Animator> ().GetFloat ("Direction"));
		Assert.Equal (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ, pedestrian.GetComponent<Rigidbody> ().constraints);
		float speed;
		// Reports the Rigidbody's speed, the magnitude of (0, 0, 2), which is 2.
		pedestrian.GetComponent<TSTrafficAI> ().UpdateCarSpeed (out speed);
		Assert.Equal (2f, speed);
	}

	[Fact]
	public void Anti_Roll_Bar_Pushes_The_Wheels_Apart () {
		Round (false);
		TSAntiRollBar bar = Object.FindObjectOfType<TSAntiRollBar> ();
		bar.wheel1.compression = 0.3f;
		bar.wheel2.compression = 0.1f;
		Program.Play (0.1f);
		// Unequal compressions give the two wheels forces of equal size and opposite sign,
		// compared to two decimals.
		Assert.Equal (1200f, bar.wheel1.AntiRollBarForce, 2);
		Assert.Equal (-1200f, bar.wheel2.AntiRollBarForce, 2);
	}

	[Fact]
	public void Bools_Read_False_When_Missing_And_Default_Only_Then () {
		Assert.False (PlayerPrefsX.GetBool ("FLAG"));
		Assert.True (PlayerPrefsX.GetBool ("FLAG", true));
		PlayerPrefs.SetInt ("FLAG", 2);
		// A stored 2 reads false even with a default of true; the default applies only to a
		// missing key.
		Assert.False (PlayerPrefsX.GetBool ("FLAG", true));
		PlayerPrefsX.SetBool ("FLAG", true);
		Assert.True (PlayerPrefsX.GetBool ("FLAG", false));
	}
}
