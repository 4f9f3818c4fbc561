/*
 * A scroller cell that shows one quest's name from its QuestData.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class QuestCellView : EnhancedScrollerCellView
{
	public Text nameText;

	public void SetData(QuestData data)
	{
		nameText.text = data.name;
	}
}
