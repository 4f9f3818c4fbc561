/*
 * Every delay seconds, creates a copy of target at the fixed world position with no rotation.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	public Transform target;
	public float delay;
	public Vector3 position;

	void Start() {
		InvokeRepeating ("Spawn", delay, delay);
	}

	void Spawn () {
		Instantiate (target, position, Quaternion.identity);
	}

}
