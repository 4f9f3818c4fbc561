/*
 * Supplies the quest list to an EnhancedScroller. Start builds the entries, registers this object
 * as the scroller's delegate, and reloads. The scroller then asks for the count, a fixed 170-unit
 * cell size, and a filled cell for each index.
 */
using UnityEngine;
using System.Collections.Generic;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class QuestsScrollerController : MonoBehaviour, IEnhancedScrollerDelegate
{
	private List<QuestData> questsData; 

	public EnhancedScroller myScroller;

	public QuestCellView questCellViewPrefab;

	void Start()
	{
		questsData = new List<QuestData> ();

        // Starts at 1 and stops before 30, giving 29 entries, "Quest 1" to "Quest 29".
        for (int i = 1; i < 30; i++) {
            questsData.Add(new QuestData {
                name = "Quest " + (i)
            });
        }

		myScroller.Delegate = this;
		myScroller.ReloadData ();
	}

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return questsData.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return 170f;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		// The scroller hands back a cell made from the prefab, which may be a recycled one, so
		// SetData overwrites what it shows.
		QuestCellView cellView = scroller.GetCellView(questCellViewPrefab) as QuestCellView;
		cellView.SetData (questsData[dataIndex]);
		return cellView;
	}



}
