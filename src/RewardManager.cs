using UnityEngine;

/// <summary>
/// Pays out the per-click reward.
/// </summary>
public class RewardManager : MonoBehaviour {

	public static RewardManager instance;

	void Awake() {
		instance = this;
	}

	public void RewardBoxClicked() {
		GameManager.instance.diamonds += ToolManager.instance.GetTotalDpc ();
	}
}
