/*
 * Display strings for one tool row, where lv and cost describe the next level rather than the
 * current one.
 */
using UnityEngine;

public class ToolData {
	public string id;
	public string name;
	public string lv;
	public string description;
	public string cost;
}
