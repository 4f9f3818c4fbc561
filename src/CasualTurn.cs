/*
 * Every delay seconds, with probability turnChance, rotates the object 90 degrees about its
 * vertical axis, to one side or the other with equal odds.
 */
using UnityEngine;

public class CasualTurn : MonoBehaviour {
	public float delay;
	public float turnChance;

	public void Start() {
		InvokeRepeating ("Turn", delay, delay);
	}

	void Turn() {
		if (Random.Range(0.0f, 1.0f) < turnChance) {
			int[] sign = {-1, +1};
			// Integer Random.Range excludes its upper bound, so the index is 0 or 1.
			int signal = sign [Random.Range (0, sign.Length)];
			transform.Rotate (0, signal * 90, 0);
		}
	}

}
