/*
 * Adds Reward to the COINS pref and saves all prefs at once.
 */
using UnityEngine;

public class Coins_Manager : MonoBehaviour {

	public int Reward;

	public void AddCoins(){
		PlayerPrefs.SetInt ("COINS", PlayerPrefs.GetInt ("COINS") + Reward);
		PlayerPrefs.Save ();
	}
}
