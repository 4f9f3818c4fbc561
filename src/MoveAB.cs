/*
 * Moves the object's local position back and forth between pos1 and pos2, covering one leg every
 * 1/speed seconds.
 */
using UnityEngine;

public class MoveAB : MonoBehaviour {
	public Vector3 pos1;
	public Vector3 pos2;
	public float speed;

	void Update () {
		transform.localPosition = Vector3.Lerp (pos1, pos2, Mathf.PingPong(Time.time * speed, 1.0f));
	}

}
