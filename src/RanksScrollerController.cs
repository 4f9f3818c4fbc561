/*
 * Feeds leaderboard rows to an EnhancedScroller. RefreshData clears the list, redraws it empty,
 * and starts a coroutine that sends the saved server name, player name and level to a ranking
 * endpoint. On success, the coroutine parses the "players" array into RankData, reloads the
 * scroller and jumps to the player's rank. On an error it only prints the message. The scroller
 * reads the row count, a fixed 170 size and cells through the delegate methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class RanksScrollerController : MonoBehaviour, IEnhancedScrollerDelegate
{
	private List<RankData> ranksData; 

	public EnhancedScroller myScroller;

	public RankCellView rankCellViewPrefab;

	void Start()
	{
		ranksData = new List<RankData> ();

		myScroller.Delegate = this;
		myScroller.ReloadData ();
	}

	public void RefreshData() {
		ranksData = new List<RankData> ();
		myScroller.ReloadData ();
		StartCoroutine(this.LoadOnlineRanking());
	}

	IEnumerator LoadOnlineRanking () {
		string rankUrl = "http://ranks.example/api/v1/games/4/ranks";
		string server = StorageManager.instance.LoadServerName ();
		string thisName = StorageManager.instance.LoadPlayerName ();
		string thisScore = StorageManager.instance.LoadLevel().ToString();
		// Null names are replaced by empty text before URL escaping, and the saved level is sent
		// as the score in decimal.
		string requestUrl = rankUrl + "?s_name=" + WWW.EscapeURL (server ?? string.Empty) + "&name=" + WWW.EscapeURL (thisName ?? string.Empty) + "&score=" + thisScore;

		WWW www = new WWW (requestUrl);
		// Yielding the request pauses the coroutine until the download finishes or fails.
		yield return www;
		if (www.error == null) {
			JSONObject jsonObj = new JSONObject (www.text);
			JSONObject playersField = jsonObj.GetField ("players");



			// A fresh list replaces the old one, so rows from this response are not appended to an
			// earlier refresh.
			ranksData = new List<RankData> ();
			// Stays 0 if no entry has you set.
			int YouAt = 0;
			foreach (JSONObject item in playersField.list) {
				int rank = (int)item.GetField ("rank").n;
				string playerName = item.GetField ("name").str;
				int score = (int)item.GetField ("score").n;
				bool you = item.GetField ("you").b;
				int skinId = (int)item.GetField ("skin_id").n;
				if (you == true) {
					// The jump below uses rank - 1 as the data index. That matches the row
					// position when entries arrive in rank order from 1, so rank 1 maps to index
					// 0.
					YouAt = rank;
				}
				ranksData.Add(new RankData {
					rank = rank,
					skinId = skinId,
					name = playerName,
					score = score,
					me = you
				});
			}

			myScroller.ReloadData ();
			myScroller.JumpToDataIndex (YouAt-1);
		} else {
			print (www.error);
		}
		// The request is disposed on both the success and the error path.
		www.Dispose ();
	}

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return ranksData.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return 170f;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		RankCellView cellView = scroller.GetCellView(rankCellViewPrefab) as RankCellView;
		cellView.SetData (ranksData [dataIndex]);
		return cellView;
	}
}
