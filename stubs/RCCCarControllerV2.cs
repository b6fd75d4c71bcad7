// A plain stand-in for the car controller plug-in: it drives nothing; the scripts enable and
// disable it and flip its headlight flag.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public bool headLightsOn;
}
