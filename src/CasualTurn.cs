using UnityEngine;

/// <summary>
/// Each delay seconds turns 90 degrees left or right.
/// </summary>
public class CasualTurn : MonoBehaviour {
	public float delay;
	public float turnChance;

	public void Start() {
		InvokeRepeating ("Turn", delay, delay);
	}

	/// <summary>
	/// turnChance plays no part here; every call turns.
	/// </summary>
	void Turn() {
		int[] sign = {-1, +1};
		int signal = sign [Random.Range (0, sign.Length)];
		transform.Rotate (0, signal * 90, 0);
	}

}
