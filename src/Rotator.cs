using UnityEngine;

public class Rotator : MonoBehaviour {

	public float xSpeed, ySpeed, zSpeed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// deltaTime scaling makes the speeds degrees per second.
		float multipler = Time.deltaTime;
		transform.Rotate (xSpeed * multipler, ySpeed * multipler, zSpeed * multipler);
	}
}
