// Stand-in for the TextureScale helper: nearest-pixel scaling of a texture in place.
using UnityEngine;

namespace View {
	public class TextureScale {
		public static void Point(Texture2D texture, int newWidth, int newHeight) {
			Color[] old = texture.GetPixels();
			int width = texture.width;
			int height = texture.height;
			Color[] scaled = new Color[newWidth * newHeight];
			for (int y = 0; y < newHeight; y++) {
				for (int x = 0; x < newWidth; x++) {
					scaled[y * newWidth + x] = old[y * height / newHeight * width + x * width / newWidth];
				}
			}
			texture.Resize(newWidth, newHeight);
			texture.SetPixels(scaled);
			texture.Apply();
		}
	}
}
