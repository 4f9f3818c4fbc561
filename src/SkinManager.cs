using UnityEngine;

/// <summary>
/// Holds the skins; skin id N is skins[N], skins[0] the default.
/// </summary>
public class SkinManager : MonoBehaviour {

	public static SkinManager instance;

	public Texture2D[] skins;

	void Awake() {
		instance = this;
	}

	public Texture2D GetSkin(int id) {
		return skins [id];
	}

	/// <summary>
	/// The front face square, where Character cuts it: 32 rows higher on 64-pixel-high skins.
	/// </summary>
	public Sprite GetSkinFaceSprite(int id) {
		Texture2D skin = GetSkin (id);
		int v = (skin.height == 64) ? 32 : 0;
		return Sprite.Create (skin, new Rect (8, 16 + v, 8, 8), new Vector2 (0.5f, 0.5f));
	}
}
