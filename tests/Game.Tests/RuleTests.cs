/*
 * Checks Tool cost, reward and description rules and PrettyNumber formatting on standalone
 * components, with no scene. Parallel test runs are turned off for the whole assembly because the
 * scene tests share static state such as PlayerPrefs, the Engine clock and singletons.
 */
using System.Linq;
using ScottGarland;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests {
	/// <summary>
	/// A tool is exactly one of per-click or per-second, with a reward of 1500 per level and a cost
	/// factor of 100, both given as strings.
	/// </summary>
	static Tool MakeTool(bool perClick, string level) {
		Tool tool = new GameObject("tool").AddComponent<Tool>();
		tool.typeDpc = perClick;
		tool.typeDps = !perClick;
		tool.rewardPerLevelString = "1500";
		tool.costFactorString = "100";
		tool.level = new BigInteger(level);
		return tool;
	}

	[Fact]
	public void CostRisesTenPercentPerClickAndFiftyPercentPerSecond() {
		Tool perClick = MakeTool(true, "0");
		Tool perSecond = MakeTool(false, "0");
		// Levels 0 and 1 both cost the base 100; level 3 costs 100 × 1.1² = 121 per click and 100
		// × 1.5² = 225 per second.
		Assert.Equal(new[] { "100", "100", "121" }, new[] { "0", "1", "3" }.Select(lv => perClick.CostByLevel(new BigInteger(lv)).ToString()));
		Assert.Equal(new[] { "100", "100", "225" }, new[] { "0", "1", "3" }.Select(lv => perSecond.CostByLevel(new BigInteger(lv)).ToString()));
	}

	[Fact]
	public void RewardGrowsWithLevelAndDescriptionNamesTheType() {
		Tool perClick = MakeTool(true, "3");
		// Reward is 1500 times the level, so level 3 gives 4500, the next level gives 6000, and
		// level 0 gives 0.
		Assert.Equal(new BigInteger("4500"), perClick.RewardThisLevel());
		Assert.Equal(new BigInteger("6000"), perClick.RewardNextLevel());
		Assert.Equal(new BigInteger("0"), MakeTool(true, "0").RewardThisLevel());
		Assert.Equal("+ 1.50K DPC / LV   &   Level Up Faster.", perClick.DescriptionNextLevel());
		Assert.Equal("+ 1.50K DPS / LV", MakeTool(false, "0").DescriptionNextLevel());
		// A tool that is neither type has an empty description.
		Assert.Equal("", new GameObject("plain").AddComponent<Tool>().DescriptionNextLevel());
	}

	[Fact]
	public void PrettifyShortensByThousands() {
		// Values below 1000 are unchanged; larger ones are cut by thousands to two decimals
		// without rounding, so 12345 becomes 12.34K and 456789000000 becomes 456.78B. Anything
		// past T switches to exponent form.
		Assert.Equal(new[] { "7", "999", "1.00K", "12.34K", "1.23M", "456.78B", "9.99T", "1.23e15" },
			new[] { "7", "999", "1000", "12345", "1234567", "456789000000", "9990000000000", "1234567890123456" }.Select(PrettyNumber.Prettify));
	}
}
