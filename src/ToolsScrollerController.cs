/*
 * Shop list for an EnhancedScroller. Start copies each tool's name, next level, next-level
 * description and next-level cost into ToolData rows, then registers as the delegate.
 * ToolManager's Awake runs before this Start, so the levels are already loaded. Refresh rewrites
 * one row after a level change and reloads while keeping the scroll position.
 */
using UnityEngine;
using System.Collections.Generic;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class ToolsScrollerController : MonoBehaviour, IEnhancedScrollerDelegate
{
	private List<ToolData> toolsData; 

	public EnhancedScroller myScroller;

	public ToolCellView toolCellViewPrefab;

	void Start()
	{
		toolsData = new List<ToolData> ();

		foreach (Tool tool in ToolManager.instance.GetAllTools()) {
			toolsData.Add (new ToolData {
				id = tool.id,
				name = tool.name,
				lv = tool.NextLevel().ToString(),
				description = tool.DescriptionNextLevel(),
				cost = tool.CostNextLevel().ToString()
			});
		}

		myScroller.Delegate = this;
		myScroller.ReloadData ();
	}

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return toolsData.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return 170f;
	}

	public void ReloadData() {
		myScroller.ReloadData ();
	}

	public void Refresh (Tool tool) {
		// Rows are matched by id, and the loop stops at the first match. An unknown id changes no
		// row but still triggers a reload.
		foreach (ToolData toolData in toolsData) {
			if (toolData.id == tool.id) {
				toolData.lv = tool.NextLevel ().ToString ();
				toolData.description = tool.DescriptionNextLevel ();
				toolData.cost = tool.CostNextLevel ().ToString ();
				break;
			}
		}
		// Saving and restoring the position around ReloadData keeps the list where the player had
		// scrolled.
		float f = this.myScroller.ScrollPosition;
		myScroller.ReloadData ();
		this.myScroller.ScrollPosition = f;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		ToolCellView cellView = scroller.GetCellView(toolCellViewPrefab) as ToolCellView;
		cellView.SetData (toolsData[dataIndex]);
		return cellView;
	}

}
