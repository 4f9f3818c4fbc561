/*
 * Fills one leaderboard row from RankData with the rank, name, score and skin face sprite. The
 * background color depends on whether the row is the player's own.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class RankCellView : EnhancedScrollerCellView
{
	public Image background;

	public Text rankText;

	public Image skinImage;

	public Text playerNameText;

	public Text playerScoreText;

	public void SetData(RankData data)
	{
		// Appending string.Empty turns the int into its decimal text.
		rankText.text = data.rank + string.Empty;
		playerNameText.text = data.name;
		playerScoreText.text = data.score + string.Empty;
		skinImage.sprite = SkinManager.instance.GetSkinFaceSprite (data.skinId);

        Color cColor = new Color();
        if (data.me) {
			ColorUtility.TryParseHtmlString("#1A873AFF", out cColor);
		} else {
			ColorUtility.TryParseHtmlString("#1C1C1C64", out cColor);
		}
		this.background.color = cColor;
	}
}
