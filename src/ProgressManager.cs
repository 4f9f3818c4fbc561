using UnityEngine;

/// <summary>
/// Decides which tools the shop offers.
/// </summary>
public class ProgressManager : MonoBehaviour {

	public static ProgressManager instance;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Owned tools and the next one to unlock are available.
	/// </summary>
	public bool ToolAvailable(string id) {
		Tool tool = ToolManager.instance.GetToolById (id);
		return tool.level > ToolManager.DEFAULT_LV || tool == ToolManager.instance.GetNextUnlockedTool ();
	}
}
