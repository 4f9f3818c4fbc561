using UnityEngine;
using ScottGarland;

/// <summary>
/// Keeps the player's data in PlayerPrefs; tool levels are stored as digit strings.
/// </summary>
public class StorageManager : MonoBehaviour {

	public static StorageManager instance;

	void Awake() {
		instance = this;
	}

	public string LoadServerName() {
		return PlayerPrefs.GetString ("server_name");
	}

	public string LoadPlayerName() {
		return PlayerPrefs.GetString ("player_name");
	}

	/// <summary>
	/// The player's level; 1 before any is saved.
	/// </summary>
	public int LoadLevel() {
		return PlayerPrefs.GetInt ("level", 1);
	}

	public void SaveToolLv(string id, BigInteger lv) {
		PlayerPrefs.SetString ("tool_" + id, lv.ToString ());
	}

	public BigInteger LoadToolLv(string id) {
		return new BigInteger (PlayerPrefs.GetString ("tool_" + id, "0"));
	}
}
