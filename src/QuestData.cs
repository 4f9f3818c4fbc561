/*
 * Holds the name shown for one quest in the quest list.
 */
using UnityEngine;

public class QuestData {
	public string name;
}
