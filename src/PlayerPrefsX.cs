/*
 * Stores booleans in PlayerPrefs as the ints 1 and 0.
 */
using UnityEngine;

public class PlayerPrefsX : MonoBehaviour {

	public static void SetBool (string name, bool booleanValue) {
		PlayerPrefs.SetInt (name, booleanValue ? 1 : 0);
	}

	public static bool GetBool(string name) {
		// GetInt returns 0 for a missing key, so an unset name reads as false.
		return PlayerPrefs.GetInt (name) == 1 ? true : false;
	}

	public static bool GetBool(string name, bool defaultValue) {
		// Returns defaultValue only when the key has never been saved.
		if (PlayerPrefs.HasKey (name))
			return GetBool (name);
		else
			return defaultValue;
	}
}
