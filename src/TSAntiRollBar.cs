/*
 * Links two wheels each physics step: the difference in compression times coefficient goes to
 * wheel1 as anti-roll force, and its negation goes to wheel2.
 */
using UnityEngine;

public class TSAntiRollBar : MonoBehaviour 
{
	public TSSimpleCar_Wheel wheel1;
	public TSSimpleCar_Wheel wheel2;
	public float coefficient = 6000f;

	void FixedUpdate()
	{
		// For example, compressions of 0.3 and 0.1 with the default 6000 give 1200 to wheel1 and
		// -1200 to wheel2.
		float antiRoll = (wheel1.compression - wheel2.compression) * coefficient;
		wheel1.AntiRollBarForce = antiRoll;
		wheel2.AntiRollBarForce = -antiRoll;
	}

}
