// A plain stand-in for the traffic system plug-in: it moves nothing. The host invokes the AI's
// delegates as the traffic system would, and sets a wheel's compression as its suspension would.
using UnityEngine;

public class TSTrafficAI : MonoBehaviour {
	public delegate void OnUpdateAIDelegate (float steering, float brake, float throttle, bool isUpSideDown);
	public delegate void UpdateCarSpeedDelegate (out float carSpeed);

	public OnUpdateAIDelegate OnUpdateAI;
	public UpdateCarSpeedDelegate UpdateCarSpeed;
}

public class TSSimpleCar_Wheel : MonoBehaviour {
	public float compression;
	public float AntiRollBarForce;
}
