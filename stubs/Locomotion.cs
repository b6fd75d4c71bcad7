// A plain stand-in for the character animation helper: it puts speed and direction into the
// animator's parameters, with no damping.
using UnityEngine;

public class Locomotion {
	Animator animator;

	public Locomotion (Animator animator) {
		this.animator = animator;
	}

	public void Do (float speed, float direction) {
		animator.SetFloat ("Speed", speed);
		animator.SetFloat ("Direction", direction);
	}
}
