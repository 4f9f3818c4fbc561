/*
 * Every delay seconds, pushes the attached Rigidbody straight up by jumpForce with probability
 * jumpChance, using a uniform roll between 0 and 1.
 */
using UnityEngine;

public class CasualJump : MonoBehaviour {
	public float delay;
	public float jumpChance;
	public float jumpForce;
	Rigidbody rb;

	public void Start() {
		InvokeRepeating ("Jump", delay, delay);
		rb = GetComponent<Rigidbody> ();
	}

	void Jump () {
		if (Random.Range(0.0f, 1.0f) < jumpChance) {
			rb.AddForce(new Vector3(0, jumpForce));
		}
	}
}
