/*
 * Every mineRate seconds, swings the pickaxe and then spawns a launched diamond pop and a particle
 * effect at the miner's position plus offsetEffect.
 */
using UnityEngine;
using ScottGarland;

public class Miner : MonoBehaviour {

	public float mineRate;
	public Pickaxe pickaxe;
  public PopObject popDiamondPrefab;
  public ParticleSystem mineEffectPrefab;
	public Vector3 offsetEffect = new Vector3(0.6f, 0.0f, -0.18f);

	void Start () {
		InvokeRepeating ("Mine", mineRate, mineRate);
	}

  void Mine () {
    pickaxe.Swing ();
    // Both effects run 0.1 seconds after the swing, and their spawn point uses the position at
    // that later moment.
    Invoke ("LaunchPopDiamond", 0.1f);
    Invoke ("PlayMiningEffect", 0.1f);
  }

	void LaunchPopDiamond() {
		Vector3 startingPoint = transform.position + offsetEffect;
    PopObject childObj = Instantiate (popDiamondPrefab, startingPoint, Quaternion.identity);
    childObj.Launch ();
  }

	void PlayMiningEffect() {
		Vector3 startingPoint = transform.position + offsetEffect;
    Instantiate (mineEffectPrefab, startingPoint, Quaternion.identity);
  }
}
