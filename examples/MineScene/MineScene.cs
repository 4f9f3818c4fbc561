/*
 * Builds the game's scene in code by making one GameObject per manager or prop and filling the
 * public fields an editor would, then drives it from standard input. Main builds the scene and
 * runs one frame, so every Awake and Start has happened before the first command is read. After
 * that, wait advances frames, show prints objects through Show and Value, and send calls a method
 * on an object it finds. Cell, crate, diamond and effect templates come from Engine.Prefab, so
 * they sit outside the scene: they are never updated and Find never sees them.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// The game's scene, built as the editor would, then driven by commands read from standard input.
/// </summary>
public class MineScene {

	public static readonly string[] PARTS = {"Face Front", "Face Top", "Face Left", "Face Right", "Face Back", "Face Bottom",
		"Body Front", "Body Top", "Body Left", "Body Right", "Body Back", "Body Bottom"};

	/// <summary>
	/// Roots are created in this order. The first frame calls Awake, then Start, in that same
	/// order, with parents before children. Every Awake of a frame runs before any Start, so a
	/// Start may read any instance field set in an Awake.
	/// </summary>
	public static void Build() {
		Add<StorageManager> ("Storage");
		SoundManager sound = Add<SoundManager> ("Sound");
		// With no editor to link components, each field is given the component just added to the
		// same object.
		sound.audioSource = sound.gameObject.AddComponent<AudioSource> ();
		sound.buySound = new AudioClip { name = "buy" };
		sound.errorSound = new AudioClip { name = "error" };
		Add<GameManager> ("Game");
		Add<SkinManager> ("Skins").skins = new Texture2D[] { Skin (0.5f, 0.5f, 0.5f), Skin (1, 0, 0), Skin (0, 0, 1) };
		GuiManager gui = Add<GuiManager> ("Gui");
		gui.dpcText = Add<Text> ("DPC", gui.transform);
		gui.dpsText = Add<Text> ("DPS", gui.transform);
		Add<ProgressManager> ("Progress");
		Add<RewardManager> ("Rewards");

		ToolManager tools = Add<ToolManager> ("Tools");
		// Only the pickaxe is per click (typeDpc); the drill and excavator are per second. Reward
		// and cost factor stay digit strings.
		tools.tools = new Tool[] {
			MakeTool (tools, "pickaxe", "Pickaxe", true, "1", "10"),
			MakeTool (tools, "drill", "Drill", false, "5", "100"),
			MakeTool (tools, "excavator", "Excavator", false, "50", "25000")
		};
		ToolsScrollerController shop = Add<ToolsScrollerController> ("Shop");
		shop.myScroller = shop.gameObject.AddComponent<EnhancedScroller> ();
		// Children added under the prefab are copied along with it when it is instantiated, and
		// the copy's fields such as icon and nameText are pointed at the copy's own children.
		ToolCellView toolCell = Engine.Prefab ("ToolCell").AddComponent<ToolCellView> ();
		toolCell.wrapper = toolCell.gameObject.AddComponent<Image> ();
		toolCell.icon = Add<Image> ("Icon", toolCell.transform);
		toolCell.nameText = Add<Text> ("Name", toolCell.transform);
		toolCell.descriptionText = Add<Text> ("Description", toolCell.transform);
		toolCell.costText = Add<Text> ("Cost", toolCell.transform);
		toolCell.buttonText = Add<Text> ("Button", toolCell.transform);
		toolCell.disabler = Add<Image> ("Disabler", toolCell.transform);
		shop.toolCellViewPrefab = toolCell;
		tools.toolsScroller = shop;

		QuestsScrollerController quests = Add<QuestsScrollerController> ("Quests");
		quests.myScroller = quests.gameObject.AddComponent<EnhancedScroller> ();
		quests.questCellViewPrefab = Engine.Prefab ("QuestCell").AddComponent<QuestCellView> ();
		quests.questCellViewPrefab.nameText = Add<Text> ("Name", quests.questCellViewPrefab.transform);

		RanksScrollerController ranks = Add<RanksScrollerController> ("Ranks");
		ranks.myScroller = ranks.gameObject.AddComponent<EnhancedScroller> ();
		RankCellView rankCell = Engine.Prefab ("RankCell").AddComponent<RankCellView> ();
		rankCell.background = rankCell.gameObject.AddComponent<Image> ();
		rankCell.rankText = Add<Text> ("Rank", rankCell.transform);
		rankCell.skinImage = Add<Image> ("Skin", rankCell.transform);
		rankCell.playerNameText = Add<Text> ("Name", rankCell.transform);
		rankCell.playerScoreText = Add<Text> ("Score", rankCell.transform);
		ranks.rankCellViewPrefab = rankCell;

		Add<RewardBox> ("RewardBox").gameObject.AddComponent<Collider> ();

		Character player = Add<Character> ("Player");
		player.gameObject.AddComponent<Rigidbody> ();
		player.gameObject.AddComponent<CharacterMover> ();
		player.skin = player.defaultSkin = Skin (0.9f, 0.7f, 0.5f);
		foreach (string part in PARTS) {
			Add<MeshRenderer> (part, player.transform);
		}

		Miner miner = Add<Miner> ("Miner");
		miner.transform.localPosition = new Vector3 (3, 0, 0);
		miner.mineRate = 2.5f;
		miner.pickaxe = Add<Pickaxe> ("Pickaxe", miner.transform);
		miner.pickaxe.animator = miner.pickaxe.gameObject.AddComponent<Animator> ();
		miner.pickaxe.pickaxeModel = Add<MeshRenderer> ("PickaxeModel", miner.pickaxe.transform).transform;
		miner.popDiamondPrefab = Engine.Prefab ("Diamond").AddComponent<PopObject> ();
		miner.mineEffectPrefab = Engine.Prefab ("MineEffect").AddComponent<ParticleSystem> ();

		CasualJump jump = Add<CasualJump> ("Hopper");
		jump.gameObject.AddComponent<Rigidbody> ();
		jump.delay = 1;
		jump.jumpChance = 0.3f;
		jump.jumpForce = 200;
		CasualTurn turn = jump.gameObject.AddComponent<CasualTurn> ();
		turn.delay = 1.5f;
		turn.turnChance = 0.5f;

		MoveAB slider = Add<MoveAB> ("Slider");
		slider.pos2 = new Vector3 (2, 0, 0);
		slider.speed = 0.5f;
		Add<Rotator> ("Spinner").ySpeed = 90;
		Spawner spawner = Add<Spawner> ("Spawner");
		spawner.target = Engine.Prefab ("Crate").transform;
		spawner.delay = 3;
		spawner.position = new Vector3 (0, 5, 0);
		Togglers togglers = Add<Togglers> ("Togglers");
		togglers.toggleDelay = 1;
		// Gives Lamp 1, Lamp 2 and Lamp 3 under Togglers, and show lists targets as [Lamp 1, Lamp
		// 2, Lamp 3].
		togglers.targets = Enumerable.Range (1, 3).Select (i => Add<MeshRenderer> ("Lamp " + i, togglers.transform).gameObject).ToArray ();
		PopupText popup = Add<PopupText> ("Popup");
		popup.text = popup.gameObject.AddComponent<TextMesh> ();
		popup.gameObject.AddComponent<MeshRenderer> ();
	}

	/// <summary>
	/// A new GameObject starts as a scene root. Setting a parent moves it into that parent's
	/// children, and a null parent leaves it a root.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component, new() {
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		return go.AddComponent<T> ();
	}

	static Tool MakeTool(ToolManager manager, string id, string name, bool perClick, string reward, string costFactor) {
		Tool tool = Add<Tool> (id, manager.transform);
		tool.id = id;
		tool.name = name;
		tool.typeDpc = perClick;
		tool.typeDps = !perClick;
		tool.rewardPerLevelString = reward;
		tool.costFactorString = costFactor;
		return tool;
	}

	/// <summary>
	/// A blank one-colour skin stands in for the skin art.
	/// </summary>
	static Texture2D Skin(float r, float g, float b) {
		// A 64 by 32 texture, so GetSkinFaceSprite takes its face square at rows 16 to 23, with no
		// 32-row shift.
		Texture2D skin = new Texture2D (64, 32);
		skin.SetPixels (Enumerable.Repeat (new Color (r, g, b, 1), 64 * 32).ToArray ());
		return skin;
	}

	/// <summary>
	/// Commands: wait SECONDS, send OBJECT METHOD [ARG], show [OBJECT], where OBJECT is the rest of the line.
	/// </summary>
	public static void Main() {
		// Run(FRAME) is one frame (0.02 / 0.02 = 1), which is enough for every Awake and Start to
		// run before input is read.
		Build ();
		Engine.Run (Engine.FRAME);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// The line splits into at most four words, and the last holds the rest of the line. So
			// send names its object with one word, and its argument may contain spaces.
			string[] w = line.Split (' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length > 1 && w [0] == "show") {
				// show takes everything after the word show as the object name, so names with
				// spaces work: show Lamp 2 gives {show, Lamp 2}.
				w = new string[] { "show", line.Substring (line.IndexOf ("show") + 4).Trim () };
			}
			GameObject target = w.Length > 1 ? GameObject.Find (w [1]) : null;
			float seconds;
			int number;
			if (w.Length == 0) {
				continue;
			} else if (w [0] == "wait" && w.Length == 2 && float.TryParse (w [1], out seconds)) {
				Engine.Run (seconds);
			} else if (w [0] == "show" && w.Length == 1) {
				foreach (Transform root in Engine.roots.ToArray ()) {
					Show (root, "", false);
				}
			} else if ((w [0] != "show" || w.Length != 2) && (w [0] != "send" || w.Length < 3)) {
				Console.WriteLine ("Unknown command: " + line);
			} else if (target == null) {
				Console.WriteLine ("No active object named " + w [1]);
			} else if (w [0] == "show") {
				Show (target.transform, "", true);
			} else if (w.Length == 3) {
				target.SendMessage (w [2]);
			} else {
				// A whole-number argument is sent as an int and anything else as a string.
				// Engine.Call only invokes a method whose parameter accepts that type, so an
				// argument of 5 never reaches a string parameter.
				target.SendMessage (w [2], int.TryParse (w [3], out number) ? (object) number : w [3]);
			}
		}
	}

	/// <summary>
	/// Prints an active object and its children; with fields, its components' public fields too.
	/// </summary>
	static void Show(Transform t, string indent, bool fields) {
		// activeSelf is checked here, so an inactive object hides its whole subtree.
		if (!t.gameObject.activeSelf) {
			return;
		}
		Text text = t.GetComponent<Text> ();
		TextMesh mesh = t.GetComponent<TextMesh> ();
		MeshRenderer renderer = t.GetComponent<MeshRenderer> ();
		string shown = text != null ? text.text : (mesh != null ? mesh.text : null);
		// position is the world position: the sum of the local positions up through the parents.
		Console.WriteLine (indent + t.name + " " + t.position + (shown == null ? "" : " \"" + shown + "\"") + (renderer == null ? "" : " material " + renderer.material));
		// Fields are listed only for the object asked for; its children are printed with fields
		// set to false.
		foreach (Component c in fields ? t.gameObject.GetComponents<Component> () : new Component[0]) {
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				Console.WriteLine (indent + "  " + c.GetType ().Name + "." + f.Name + " = " + Value (f.GetValue (c)));
			}
		}
		foreach (Transform child in t.children.ToArray ()) {
			Show (child, indent + "  ", false);
		}
	}

	static string Value(object v) {
		// Strings are enumerable too, so they are kept whole. Other collections are formatted item
		// by item, recursively.
		if (v is IEnumerable && !(v is string)) {
			return "[" + string.Join (", ", ((IEnumerable) v).Cast<object> ().Select (Value)) + "]";
		}
		// null prints None and engine objects print their names, so a field pointing at a
		// component shows its object's name.
		return v == null ? "None" : (v is UnityEngine.Object ? ((UnityEngine.Object) v).name : v.ToString ());
	}
}
