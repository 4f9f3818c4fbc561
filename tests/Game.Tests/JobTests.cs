/*
 * Tests that build the mine scene, drive it through simulated frames and SendMessage calls, and
 * check what it shows and does. They cover the shop rows, buying and resetting tools, the reward
 * box payout, the quest list, how a character skin is cut into faces, player turning, and several
 * timed motion behaviours. SceneTest wipes PlayerPrefs and rebuilds the scene in its constructor,
 * so each test method starts from an empty save. Reload rebuilds on top of the same PlayerPrefs to
 * check what persists. The times in the step comments are cumulative from scene start, because
 * every Engine.Run adds to the same clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ScottGarland;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts on a fresh scene built by the start, with no saved data.
/// </summary>
public class SceneTest {
	/// <summary>
	/// PlayerPrefs is cleared before the build, so the new scene finds no saved tool levels.
	/// </summary>
	public SceneTest() {
		PlayerPrefs.DeleteAll();
		Reload();
	}

	/// <summary>
	/// A new scene on the same PlayerPrefs; the first frame wakes and starts it.
	/// </summary>
	protected static void Reload() {
		Engine.Reset();
		// The singleton is cleared before building, so ToolManager.instance read after a reload
		// belongs to the rebuilt scene and not to the previous one.
		ToolManager.instance = null;
		MineScene.Build();
		Engine.Run(Engine.FRAME);
	}

	protected static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Rows come back in the child order of the named list, which is what the index-based
	/// assertions depend on.
	/// </summary>
	protected static T[] Rows<T>(string list) {
		return GameObject.Find(list).transform.children.Select(c => c.GetComponent<T>()).ToArray();
	}
}

public class ShopTests : SceneTest {
	/// <summary>
	/// The order is name, button, description, cost, which is the order of the expected arrays
	/// below.
	/// </summary>
	static string[] Texts(ToolCellView row) {
		return new[] { row.nameText.text, row.buttonText.text, row.descriptionText.text, row.costText.text };
	}

	/// <summary>
	/// Each entry is true while that row's cover overlay is active.
	/// </summary>
	static bool[] Disabled() {
		return Rows<ToolCellView>("Shop").Select(r => r.disabler.gameObject.activeSelf).ToArray();
	}

	[Fact]
	public void RowsShowEachToolAndCoverTheLockedOnes() {
		ToolCellView[] rows = Rows<ToolCellView>("Shop");
		// The name shows the level the next purchase reaches: the pickaxe starts at level 1 and so
		// reads "LV 2", while an unowned tool shows its bare name.
		Assert.Equal(new[] { "Pickaxe - LV 2", "Upgrade", "+ 1 DPC / LV   &   Level Up Faster.", "11" }, Texts(rows[0]));
		Assert.Equal(new[] { "Drill", "Buy", "+ 5 DPS / LV", "100" }, Texts(rows[1]));
		Assert.Equal("25.00K", rows[2].costText.text);
		Assert.Equal("Pickaxe", rows[0].icon.sprite.name);
		// Only the third row starts covered; the assertion at the end of the next test shows it
		// uncovered once the drill is owned, even with 50 diamonds against its 25.00K cost.
		Assert.Equal(new[] { false, false, true }, Disabled());
	}

	[Fact]
	public void BuyingTakesTheCostAndKeepsTheLevel() {
		GameManager.instance.diamonds = new BigInteger("150");
		Rows<ToolCellView>("Shop")[1].PurchaseClicked();
		// Worked: 150 minus the drill's cost of 100 leaves 50.
		Assert.Equal(new BigInteger("50"), GameManager.instance.diamonds);
		Assert.Equal("1", PlayerPrefs.GetString("tool_drill"));
		// The cost shown is for the next level and rises 50% for a per-second tool, so 100 becomes
		// 150.
		Assert.Equal(new[] { "Drill - LV 2", "Upgrade", "+ 5 DPS / LV", "150" }, Texts(Rows<ToolCellView>("Shop")[1]));
		// DPS is 5 per level times level 1.
		Assert.Equal("5", Find<Text>("DPS").text);
		Assert.Equal(new[] { false, false, false }, Disabled());

		// The excavator costs 25.00K against 50 diamonds, so the purchase does nothing: the
		// balance is unchanged and no key is saved.
		Rows<ToolCellView>("Shop")[2].PurchaseClicked();
		Assert.Equal(new BigInteger("50"), GameManager.instance.diamonds);
		Assert.Equal("Excavator", Rows<ToolCellView>("Shop")[2].nameText.text);
		Assert.Equal("", PlayerPrefs.GetString("tool_excavator"));

		// PlayerPrefs survives the rebuild, so the saved drill level is read back.
		Reload();
		Assert.Equal(new BigInteger("1"), ToolManager.instance.GetToolById("drill").level);
		Assert.Equal("Drill - LV 2", Rows<ToolCellView>("Shop")[1].nameText.text);
	}

	[Fact]
	public void ResetTakesEveryToolBackAndKeepsThePickaxe() {
		GameManager.instance.diamonds = new BigInteger("1000");
		// Purchase is sent straight to the tool manager with a tool id, bypassing the shop rows.
		GameObject.Find("Tools").SendMessage("Purchase", "pickaxe");
		GameObject.Find("Tools").SendMessage("Purchase", "drill");
		// Pickaxe at level 2 gives DPC 2.
		Assert.Equal("2", Find<Text>("DPC").text);
		GameObject.Find("Tools").SendMessage("Reset");
		// Reset puts the pickaxe back at level 1, not 0, and every other tool at 0, then
		// recomputes the totals.
		Assert.Equal(new[] { "1", "0", "0" }, ToolManager.instance.GetAllTools().Select(t => t.level.ToString()));
		Assert.Equal(new[] { "Pickaxe - LV 2", "Drill", "Excavator" }, Rows<ToolCellView>("Shop").Select(r => r.nameText.text));
		Assert.Equal("1", Find<Text>("DPC").text);
		Assert.Equal("0", Find<Text>("DPS").text);
	}

	[Fact]
	public void RewardBoxPaysThePerClickTotal() {
		GameManager.instance.diamonds = new BigInteger("11");
		GameObject.Find("Tools").SendMessage("Purchase", "pickaxe");
		// The balance is 11 minus the pickaxe's cost of 11, which is 0; one box click then pays
		// DPC 2.
		GameObject.Find("RewardBox").SendMessage("OnMouseDown");
		Assert.Equal(new BigInteger("2"), GameManager.instance.diamonds);
	}

	[Fact]
	public void QuestListHoldsTwentyNineQuests() {
		Assert.Equal(Enumerable.Range(1, 29).Select(i => "Quest " + i), Rows<QuestCellView>("Quests").Select(r => r.nameText.text));
	}
}

public class CharacterTests : SceneTest {
	/// <summary>
	/// Twelve rectangles in 64×32 skin pixels, matched by index to MineScene.PARTS, with y counted
	/// from the bottom row of the texture.
	/// </summary>
	static readonly Rect[] REGIONS = {
		new Rect(8, 16, 8, 8), new Rect(8, 24, 8, 8), new Rect(16, 16, 8, 8), new Rect(0, 16, 8, 8), new Rect(24, 16, 8, 8), new Rect(16, 24, 8, 8),
		new Rect(20, 0, 8, 8), new Rect(20, 12, 8, 4), new Rect(28, 0, 4, 8), new Rect(16, 0, 4, 8), new Rect(32, 0, 8, 8), new Rect(28, 12, 8, 4)
	};

	/// <summary>
	/// Each region gets its own red level, from 1/12 for region 0 up to 1 for region 11, so a face
	/// showing the wrong region fails.
	/// </summary>
	static Color Paint(int region) {
		return new Color((region + 1) / 12f, 0, 0, 1);
	}

	static Texture2D Face(string part) {
		return GameObject.Find(part).GetComponent<MeshRenderer>().material.mainTexture;
	}

	[Fact]
	public void SkinIsCutIntoEightfoldFaces() {
		Character player = Find<Character>("Player");
		// A child renderer whose name is not a body part; the check at the end shows that
		// ChangeSkin leaves its texture alone.
		MeshRenderer hat = new GameObject("Hat").AddComponent<MeshRenderer>();
		hat.transform.parent = player.transform;
		Texture2D hatTexture = new Texture2D(1, 1);
		hat.material.mainTexture = hatTexture;
		foreach (int height in new[] { 32, 64 }) {
			Texture2D skin = new Texture2D(64, height);
			Color[] pixels = skin.GetPixels();
			for (int i = 0; i < REGIONS.Length; i++) {
				Rect r = REGIONS[i];
				// Adding height minus 32 keeps each region the same distance below the top edge,
				// so a 64-tall skin is read the same way as a 32-tall one.
				for (int y = (int)r.y + height - 32; y < r.y + r.height + height - 32; y++) {
					Array.Fill(pixels, Paint(i), y * 64 + (int)r.x, (int)r.width);
				}
			}
			skin.SetPixels(pixels);
			player.ChangeSkin(skin);
			for (int i = 0; i < REGIONS.Length; i++) {
				Texture2D face = Face(MineScene.PARTS[i]);
				// Faces are scaled eightfold, so an 8×8 region becomes 64×64 and a 4×8 region
				// becomes 32×64.
				Assert.Equal(new[] { REGIONS[i].width * 8, REGIONS[i].height * 8 }, new float[] { face.width, face.height });
				Assert.All(face.GetPixels(), p => Assert.Equal(Paint(i), p));
			}
		}
		Assert.Same(hatTexture, hat.material.mainTexture);

		// The integer overload picks from SkinManager.instance.skins by index.
		player.ChangeSkin(1);
		Assert.Same(SkinManager.instance.skins[1], player.skin);
		Assert.Equal(new Color(1, 0, 0, 1), Face("Body Back").GetPixels()[0]);
		// Index 0 sent by message selects the default skin rather than a stored one.
		player.gameObject.SendMessage("ChangeSkin", 0);
		Assert.Same(player.defaultSkin, player.skin);
		Assert.Equal(player.defaultSkin.GetPixels()[0], Face("Face Front").GetPixels()[0]);
	}

	[Fact]
	public void MoverFacesSouthWhileMiningAndFlipsOnTrigger() {
		GameObject player = GameObject.Find("Player");
		Rigidbody body = player.GetComponent<Rigidbody>();
		// A trigger contact reverses the walking direction.
		player.SendMessage("OnTriggerEnter", new Collider());
		Engine.Run(0.52f); // the first step, at 0.52 s, turns south to north and hops
		// 315 and 135 are 180 degrees apart, one for each direction.
		Assert.Equal(315, player.transform.eulerAngles.y);
		Vector3 hop = body.velocity;
		Engine.Run(0.1f);
		// Mining turns the player to 135 at once, before any step.
		player.SendMessage("ActMining");
		Assert.Equal(135, player.transform.eulerAngles.y);
		Engine.Run(2f); // mining holds it until 2.64 s
		Assert.Equal(135, player.transform.eulerAngles.y);
		// The velocity is unchanged, so no new hop happens while mining.
		Assert.Equal(hop, body.velocity);
		Engine.Run(0.5f); // the step at 3.02 s turns it back
		Assert.Equal(315, player.transform.eulerAngles.y);
		// A second trigger flips the direction again.
		player.SendMessage("OnTriggerEnter", new Collider());
		Engine.Run(0.5f);
		Assert.Equal(135, player.transform.eulerAngles.y);
	}
}

public class MotionTests : SceneTest {
	[Fact]
	public void MinerSwingsDropsADiamondAndHidesThePickaxe() {
		Miner miner = Find<Miner>("Miner");
		GameObject model = miner.pickaxe.pickaxeModel.gameObject;
		Engine.Run(2.28f); // idle at 2.02 s
		// The pickaxe model is hidden while the miner is idle and shown only during a swing.
		Assert.False(model.activeSelf);
		Engine.Run(0.4f); // swings at 2.52 s, the copies come 0.1 s later
		Assert.True(model.activeSelf);
		// The animator records the last trigger it was given.
		Assert.Equal("swing", miner.pickaxe.animator.trigger);
		Assert.NotNull(GameObject.Find("Diamond(Clone)"));
		// The effect spawns at the miner's position shifted by offsetEffect.
		Assert.Equal(miner.transform.position + miner.offsetEffect, GameObject.Find("MineEffect(Clone)").transform.position);
		Engine.Run(1f);
		// The spawned diamond is gone within the second that follows.
		Assert.Null(GameObject.Find("Diamond(Clone)"));
		Engine.Run(0.4f); // idle again at 4.02 s
		Assert.False(model.activeSelf);
	}

	[Fact]
	public void PopupRisesFadesAndGoes() {
		GameObject popup = GameObject.Find("Popup");
		float y = popup.transform.position.y;
		popup.SendMessage("Launch", "Bonus");
		Engine.Run(0.5f);
		Assert.Equal("Bonus", popup.GetComponent<TextMesh>().text);
		Assert.True(popup.transform.position.y > y);
		Assert.True(popup.GetComponent<MeshRenderer>().material.color.a < 1);
		Engine.Run(0.6f);
		// About 1.1 s after launch the popup object is destroyed.
		Assert.Null(GameObject.Find("Popup"));
	}

	[Fact]
	public void HopperJumpsOnlyByChance() {
		CasualJump jump = Find<CasualJump>("Hopper");
		Rigidbody body = jump.GetComponent<Rigidbody>();
		// With zero chance, no jump happens over several checks.
		jump.jumpChance = 0;
		Engine.Run(3.1f);
		Assert.Equal(0, body.velocity.y);
		jump.jumpChance = 1;
		Engine.Run(1f);
		// With chance 1, the next check jumps; upward speed is 4, compared to three decimals.
		Assert.Equal(4, body.velocity.y, 3);
	}

	[Fact]
	public void HopperTurnsOnlyByChance() {
		CasualTurn turn = Find<CasualTurn>("Hopper");
		turn.turnChance = 0;
		Engine.Run(4.6f); // ticks at 1.52, 3.02 and 4.52 s
		Assert.Equal(0, turn.transform.eulerAngles.y);
		turn.turnChance = 1;
		for (int tick = 0; tick < 3; tick++) {
			float y = turn.transform.eulerAngles.y;
			Engine.Run(turn.delay);
			// Each tick turns by 90 degrees in either direction, so only the size of the change is
			// compared.
			Assert.Equal(90, Math.Abs(turn.transform.eulerAngles.y - y));
		}
	}

	[Fact]
	public void SliderSpinnerTogglersAndSpawnerRunOnTime() {
		Togglers togglers = Find<Togglers>("Togglers");
		Engine.Run(0.98f); // 1 s
		Assert.Equal(1, Find<MoveAB>("Slider").transform.localPosition.x, 2);
		Assert.Equal(90, Find<Rotator>("Spinner").transform.eulerAngles.y, 1);
		Engine.Run(1.1f); // toggled at 1.02 s and 2.02 s
		// Two toggles have run by now, leaving only the third target active.
		Assert.Equal(new[] { false, false, true }, togglers.targets.Select(t => t.activeSelf));
		Assert.Null(GameObject.Find("Crate(Clone)"));
		Engine.Run(1f); // spawned at 3.02 s
		// The crate appears at height 5 above the origin.
		Assert.Equal(new Vector3(0, 5, 0), GameObject.Find("Crate(Clone)").transform.position);
	}
}
