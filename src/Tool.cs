/*
 * Describes one purchasable tool by its level, its type flags, and a per-level reward and cost
 * factor. The reward and cost factor are stored as decimal strings and parsed into BigInteger on
 * every call. The reward grows linearly with level, while the cost grows by a fixed percentage per
 * level.
 */
using UnityEngine;
using ScottGarland;

public class Tool : MonoBehaviour {
	public string id;
	public string name;

	/// <summary>
	/// The current level, which ToolManager sets from storage.
	/// </summary>
	public BigInteger level;

	public bool typeDpc;
	public bool typeDps;

	public string rewardPerLevelString;
	public string costFactorString;
	
	public string DescriptionNextLevel() {
		if (typeDpc) {
			return "+ " + PrettyNumber.Prettify(rewardPerLevelString) + " DPC / LV   &   Level Up Faster.";
		} else if (typeDps) {
			return "+ " + PrettyNumber.Prettify(rewardPerLevelString) + " DPS / LV";
		} else {
			return "";
		}
	}

	public BigInteger NextLevel() {
		return level + (BigInteger) 1;
	}

	public BigInteger RewardPerLevel() {
		return new BigInteger (rewardPerLevelString);
	}

	public BigInteger RewardThisLevel() {
		return RewardPerLevel () * level;
	}

	public BigInteger RewardNextLevel() {
		return RewardPerLevel () * NextLevel ();
	}

	public BigInteger CostFactor() {
		return new BigInteger (costFactorString);
	}

	/// <summary>
	/// Starts from the cost factor and multiplies by 110/100 for typeDpc tools, or 150/100
	/// otherwise, lv - 1 times, with integer division at each step. For example, factor 100 at
	/// level 3 of another tool gives 150 and then 225. At level 1 or below it returns the factor
	/// unchanged.
	/// </summary>
	public BigInteger CostByLevel(BigInteger lv) {
		BigInteger costByLevel = CostFactor ();
		int rate = typeDpc ? 110 : 150;
		for (int i = 0; (BigInteger) i < lv - (BigInteger) 1 ; i++) {
			costByLevel = costByLevel * (BigInteger) rate / (BigInteger) 100;
		}
		return costByLevel;
	}

	public BigInteger CostThisLevel() {
		return CostByLevel (level);
	}

	public BigInteger CostNextLevel() {
		return CostByLevel (NextLevel ());
	}
}
