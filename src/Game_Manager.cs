/*
 * Lazily created singleton, not attached to any scene object, that carries the tutorial flags
 * across scene loads for as long as the app runs.
 */
using UnityEngine;

public class Game_Manager {

	static Game_Manager instance = null;
	public bool isTutorialOn = false;
	public bool isTutorialOn1 = false;
	private string mode = null;


	private Game_Manager()
	{
	}

	public static Game_Manager Instance {
		get {
			if (instance == null) {
				instance = new Game_Manager ();
			}
			return instance;
		}
	}

	public void remove_ads () {
	}

	public void ZoomInOutModifier(GameObject pGameObject, float pTime, float pScaleValueX, float pScaleValueY, float pScaleValueZ ){
		
	}
}
