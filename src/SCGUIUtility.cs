using UnityEngine;

public class SCGUIUtility {
	private static Texture2D blankTexture;
		
	public static Texture2D GetBlankTexture() {
		if (blankTexture == null) {
			// Made once on first use and cached: 256x256, every pixel fully transparent.
			blankTexture = new Texture2D(256,256,TextureFormat.ARGB32,false);
			 
			Color[] pixels = blankTexture.GetPixels();
			 
			for (int i = 0; i < pixels.Length; i++) {
				pixels[i] = new Color(0,0,0,0);
			}
			 
			blankTexture.SetPixels(pixels);
			blankTexture.Apply();
		}
		return blankTexture;
	}
	
	public static void ShadowLabel(Rect rect, string text, string styleName) {
		// Shadow sits 3 units right and down and is drawn first so the real label covers it.
		Rect shadowRect = new Rect(rect.x+3,rect.y+3,rect.width,rect.height);
		Color initialColor = GUI.color;
		GUI.color = Color.black;
		GUI.Label (shadowRect, text, styleName);
		GUI.color = initialColor;
		GUI.Label(rect, text, styleName);
	}
	
	public static void ShadowLabel(Rect rect, GUIContent content, string styleName) {
		Rect shadowRect = new Rect(rect.x+3,rect.y+3,rect.width,rect.height);
		// Swaps any image for the transparent texture so the black pass shows only text; content
		// without an image keeps none, so its shadow is laid out as the real label.
		GUIContent tempContent = new GUIContent(content.text, content.image != null ? SCGUIUtility.GetBlankTexture() : null);
		Color initialColor = GUI.color;
		GUI.color = Color.black;
		GUI.Label (shadowRect, tempContent, styleName);
		GUI.color = initialColor;
		GUI.Label(rect, content, styleName);
	}
}
