/*
 * Cuts a skin texture into pieces and puts each piece on the child MeshRenderer whose name matches
 * a body part. Each part name picks a source rectangle in the skin, and renderers with any other
 * name are left alone. The piece is copied pixel by pixel and passed to TextureScale.Point to be
 * scaled to eight times its size. The piece a renderer held before is then destroyed. Skins are
 * applied at Start and again whenever ChangeSkin is called, either with a skin id resolved through
 * the skin manager or with a texture.
 */
using UnityEngine;
using System.Collections.Generic;
using View;

public class Character : MonoBehaviour {

	public Texture2D skin;
	public Texture2D defaultSkin;

	/// <summary>
	/// Holds the piece last assigned to each renderer, so that piece can be destroyed when a new
	/// skin replaces it.
	/// </summary>
	Dictionary<MeshRenderer, Texture2D> partTextures = new Dictionary<MeshRenderer, Texture2D> ();

    public void Start() {
		ReloadSkin ();
	}

	public void ChangeSkin(int id) {
		// Zero or a negative id selects defaultSkin instead of asking the skin manager.
		if (id <= 0) {
			skin = defaultSkin;
		} else {
			skin = SkinManager.instance.GetSkin (id);
		}
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer mr in renderers) {
			HandlePart (mr);
		}
	}

    public void ChangeSkin(Texture2D texture) {
        skin = texture;
        MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in renderers) {
            HandlePart(mr);
        }
    }

    void ReloadSkin() {
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer mr in renderers) {
			HandlePart (mr);
		}
	}

	void HandlePart(MeshRenderer mr) {
		Rect partRect = PartRect(mr.transform.name);
		if (!EmptyRect (partRect)) {
			Color[] partPixels = GetPixels (skin, partRect);
			// The new texture matches the rectangle's size, for example 8x4 for Body Top, which
			// becomes 64x32 after scaling.
			Texture2D partTexture = new Texture2D ((int)partRect.width, (int)partRect.height);
			partTexture.SetPixels (partPixels);
			partTexture.Apply ();
			TextureScale.Point (partTexture, ((int)partRect.width)*8, ((int)partRect.height)*8);
			mr.material.mainTexture = partTexture;
			// The texture cut from the previous skin is released.
			if (partTextures.ContainsKey (mr)) {
				Destroy (partTextures [mr]);
			}
			partTextures [mr] = partTexture;
		}
	}

	/// <summary>
	/// Texture pixel rows count from the bottom, and a skin 64 pixels tall has its rows shifted up
	/// by 32, so a part at y 16 is read from row 48.
	/// </summary>
	Color[] GetPixels(Texture2D skin, Rect partRect) {
		int v = (skin.height == 64) ? 32 : 0;
		return skin.GetPixels ((int)partRect.x, ((int)partRect.y + v), (int)partRect.width, (int)partRect.height);
	}

    /// <summary>
    /// Maps a part name to its rectangle in skin pixels, and any other name gets a zero-size
    /// rectangle that HandlePart skips.
    /// </summary>
    Rect PartRect(string name) {
		if (name == "Face Front") {
			return new Rect (8, 16, 8, 8);
		} else if (name == "Face Top") {
			return new Rect (8, 24, 8, 8);
		} else if (name == "Face Left") {
			return new Rect (16, 16, 8, 8);
		} else if (name == "Face Right") {
			return new Rect (0, 16, 8, 8);
		} else if (name == "Face Back") {
			return new Rect (24, 16, 8, 8);
		} else if (name == "Face Bottom") {
			return new Rect (16, 24, 8, 8);
		} else if (name == "Body Front") {
			return new Rect (20, 0, 8, 8);
		} else if (name == "Body Top") {
			return new Rect (20, 12, 8, 4);
		} else if (name == "Body Left") {
			return new Rect (28, 0, 4, 8);
		} else if (name == "Body Right") {
			return new Rect (16, 0, 4, 8);
		} else if (name == "Body Back") {
			return new Rect (32, 0, 8, 8);
		} else if (name == "Body Bottom") {
			return new Rect (28, 12, 8, 4);
		} else {
			return new Rect (0,0,0,0);
		}
	}

	/// <summary>
	/// A zero width or height marks a renderer that gets no texture.
	/// </summary>
	bool EmptyRect(Rect partRect) {
		return (partRect.width == 0) || (partRect.height == 0);
	}
}
