/*
 * A shop row for one tool. SetData shows the tool's icon loaded by name from Resources, its name
 * and level, its description, its prettified cost and a button label. It also shows a disabling
 * overlay when ProgressManager reports the tool as unavailable. PurchaseClicked forwards a
 * purchase by id to ToolManager.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class ToolCellView : EnhancedScrollerCellView
{
	public Image wrapper;

	public Image disabler;

	public string id;

	public Image icon;

	public Text nameText;

	public Text lvText;

	public Text descriptionText;

	public Text costText;

	public Text buttonText;

	public void SetData(ToolData data)
	{
		this.id = data.id;

		Sprite iconSprite = Resources.Load<Sprite>("Sprites/" + data.name);
		this.icon.sprite = iconSprite;

		// data.lv holds the next level, so a tool at level 0 shows 1 with "Buy", and higher levels
		// show the number with "Upgrade". int.Parse throws on text that is not an int.
		int lvInt = int.Parse (data.lv);
		if (lvInt > 1) {
			this.nameText.text = data.name + " - LV " + data.lv;
			this.buttonText.text = "Upgrade";
		} else {
			this.nameText.text = data.name;
			this.buttonText.text = "Buy";
		}

		this.descriptionText.text = data.description;
		this.costText.text = PrettyNumber.Prettify (data.cost);

		this.disabler.gameObject.SetActive (!ProgressManager.instance.ToolAvailable(this.id));
	}

	public void PurchaseClicked() {
		ToolManager.instance.Purchase (this.id);
	}
}
