/*
 * Keeps the per-click and per-second labels current. Awake sets instance, Start fills both labels
 * from ToolManager's totals, and either Refresh method can be called again when a total changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the summed per-click and per-second rewards.
/// </summary>
public class GuiManager : MonoBehaviour {

	public static GuiManager instance;

	public Text dpcText;
	public Text dpsText;

	void Awake() {
		instance = this;
	}

	void Start() {
		RefreshDpc ();
		RefreshDps ();
	}

	public void RefreshDpc() {
		dpcText.text = PrettyNumber.Prettify (ToolManager.instance.GetTotalDpc ().ToString ());
	}

	public void RefreshDps() {
		dpsText.text = PrettyNumber.Prettify (ToolManager.instance.GetTotalDps ().ToString ());
	}
}
