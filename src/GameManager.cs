/*
 * Stores the player's diamond count as a BigInteger, which other managers reach through the static
 * instance that Awake sets.
 */
using UnityEngine;
using ScottGarland;

/// <summary>
/// Holds the player's diamonds.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public BigInteger diamonds;

	void Awake() {
		instance = this;
	}

	public void DecreaseDiamonds(BigInteger amount) {
		diamonds = diamonds - amount;
	}
}
