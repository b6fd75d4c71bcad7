/*
 * On first launch, when the flag key is unset and reads as false, it seeds coins, fuel and the ad
 * and training flags and turns the tutorial on. Later launches turn it off.
 */
using UnityEngine;

public class LockIAP : MonoBehaviour {

	void Start () {
		if (!PlayerPrefsX.GetBool ("IS_FIRST_TIME")) {

			Game_Manager.Instance.isTutorialOn = true;
			PlayerPrefsX.SetBool ("IS_FIRST_TIME", true);
			PlayerPrefs.SetInt ("COINS", 1000);
			PlayerPrefs.SetInt ("FUEL", 100);
			PlayerPrefsX.SetBool ("REMOVE_ADS", false);
			PlayerPrefsX.SetBool ("IS_TRAINING_COMPLETE", false);

			PlayerPrefs.Save ();
		} else {

			Game_Manager.Instance.isTutorialOn = false;
		}
	}	
}
