/*
 * Holds one leaderboard entry, where me marks the current player's row for different coloring in
 * RankCellView.
 */
using UnityEngine;

public class RankData {
	public int rank;
	public int skinId;
	public string name;
	public int score;
	public bool me;

	public RankData() {
	}

	public RankData(int rank, int skinId, string name, int score, bool me) {
		this.rank = rank;
		this.skinId = skinId;
		this.name = name;
		this.score = score;
		this.me = me;
	}
}
