/*
 * Every toggleDelay seconds, flips the active state of one target, then moves to the next target
 * in order or to a random one.
 */
using UnityEngine;

public class Togglers : MonoBehaviour {

	public float toggleDelay;

	public GameObject[] targets;

	public bool random;

	private int index;


	// Use this for initialization
	void Start () {
		index = 0;
		InvokeRepeating ("Toggle", toggleDelay, toggleDelay);
	}

	void Toggle() {
		targets [index].SetActive (!targets [index].activeSelf);
		if (random) {
			index = Random.Range (0, targets.Length);
		} else {
			// The index wraps around, so with three targets it goes from 2 back to 0.
			index = (index + 1) % targets.Length;
		}
	}
}
