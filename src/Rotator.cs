using UnityEngine;

public class Rotator : MonoBehaviour {

	public float xSpeed, ySpeed, zSpeed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// deltaTime scaling makes the speeds degrees per second.
		float multiplier = Time.deltaTime;
		transform.Rotate (xSpeed * multiplier, ySpeed * multiplier, zSpeed * multiplier);
	}
}
