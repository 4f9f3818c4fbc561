/*
 * The shared owner of the tool array. RefreshState reloads every level from storage, sums the
 * current rewards of typeDps and of typeDpc tools, and shows only tools above level 0. Purchase
 * checks the diamond balance against the next-level cost, deducts that cost and calls Upgrade.
 * Upgrade saves the next level, then refreshes state, the shop row and the GUI totals. Reset
 * returns every tool to level 0 and saves it.
 */
using UnityEngine;
using ScottGarland;

public class ToolManager : MonoBehaviour {

	/// <summary>
	/// The level of a tool that has not been bought, although the pickaxe is raised to 1 whenever
	/// it would be lower.
	/// </summary>
	public static readonly BigInteger DEFAULT_LV = new BigInteger("0");

	/// <summary>
	/// The first ToolManager to wake becomes instance, and any later one destroys its game object.
	/// </summary>
	public static ToolManager instance;
	public ToolsScrollerController toolsScroller;
	public Tool[] tools;

	BigInteger totalDps;
	BigInteger totalDpc;

	void Awake() {

        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }

		// This still runs on a duplicate, because Destroy only takes effect later in the frame.
		RefreshState ();
	}

	public Tool[] GetAllTools() {
		return tools;
	}

	public Tool GetToolById(string id) {
		foreach (Tool t in tools) {
			if (t.id == id) {
				return t;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first tool still at level 0, or the first tool when every tool has been bought.
	/// </summary>
	public Tool GetNextUnlockedTool() {
		for (int i=0; i<tools.Length; i++) {
			if (tools [i].level == DEFAULT_LV) {
				return tools [i];
			}
		}
		return tools [0];
	}

	public void RefreshState() {
		RefreshToolsLevels ();
		RefreshTotalDps ();
		RefreshTotalDpc ();
		RefreshToolsVisibility ();
	}

	public BigInteger GetTotalDps() {
		return totalDps;
	}

	public BigInteger GetTotalDpc() {
		return totalDpc;
	}

	public void Purchase(string toolId) {


		Tool tool = GetTool (toolId);
		if (tool != null && EnoughDiamondsToPurchase (tool)) {
			// The cost is read before Upgrade raises the level, so the charge is for the level
			// being bought.
			GameManager.instance.DecreaseDiamonds (tool.CostNextLevel ());
			SoundManager.instance.PlayBuySound ();
			Upgrade (toolId);
		} else {
			SoundManager.instance.PlayErrorSound ();
		}
	}

	public void Upgrade(string toolId) {
		Tool tool = GetTool (toolId);
		// Only storage is written here, and RefreshState then reads the level back, so the save
		// has to come first.
		StorageManager.instance.SaveToolLv (tool.id, tool.NextLevel());
		this.RefreshState ();
		this.toolsScroller.Refresh (tool);
		GuiManager.instance.RefreshDpc ();
		GuiManager.instance.RefreshDps ();
	}


	public void Reset() {
		foreach (Tool tool in tools) {
			tool.level = DEFAULT_LV;
			// The pickaxe is lifted back to 1 before saving, so it is never stored at 0.
			HandleLevelIfPickaxe (tool);
			StorageManager.instance.SaveToolLv (tool.id, tool.level);
			this.toolsScroller.Refresh (tool);
		}
		this.RefreshState ();
		GuiManager.instance.RefreshDpc ();
		GuiManager.instance.RefreshDps ();
	}


	void RefreshToolsVisibility() {
		foreach (Tool t in tools) {
			t.gameObject.SetActive (t.level > DEFAULT_LV);
		}
	}

	void RefreshToolsLevels() {
		foreach (Tool tool in tools) {
			BigInteger lv = StorageManager.instance.LoadToolLv (tool.id);
			tool.level = lv;
			HandleLevelIfPickaxe (tool);
		}
	}

	void RefreshTotalDps() {
		totalDps = new BigInteger ("0");
		foreach (Tool tool in tools) {
			if (tool.typeDps) {
				totalDps += tool.RewardThisLevel ();
			}
		}
	}

	void RefreshTotalDpc() {
		totalDpc = new BigInteger ("0");
		foreach (Tool tool in tools) {
			if (tool.typeDpc) {
				totalDpc += tool.RewardThisLevel ();
			}
		}
	}

	Tool GetTool(string id) {
		foreach (Tool t in tools) {
			if (t.id == id) {
				return t;
			}
		}
		return null;
	}

	/// <summary>
	/// Keeps the pickaxe at level 1 or above, so a stored 0 is read as 1.
	/// </summary>
	void HandleLevelIfPickaxe(Tool tool) {
		if (tool.id == "pickaxe" && tool.level < (BigInteger) 1) {
			tool.level = new BigInteger ("1");
		}
	}

	/// <summary>
	/// Compares the balance with the next level's cost, the same amount Purchase deducts.
	/// </summary>
	bool EnoughDiamondsToPurchase(Tool tool) {
		return GameManager.instance.diamonds >= tool.CostNextLevel ();
	}

}
