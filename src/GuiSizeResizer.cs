/*
 * Sizes a GUITexture's pixel inset so it covers the same share of the screen that the texture
 * covers of a 1280×800 layout.
 */
using UnityEngine;

public class GuiSizeResizer : MonoBehaviour {

    GUITexture _texture;
    float GUIPageWidth = 1280;
    float GUIPageHeight = 800;
	// Use this for initialization
	void Start () {

        if (_texture == null)
        {
            _texture = GetComponent<GUITexture>();
        }
        if (_texture)
        {
            // Example: a 640-pixel-wide texture on a 1920-pixel screen gets 1920 × 0.5 = 960.
            _texture.pixelInset = new Rect(0, 0, Screen.width * (_texture.texture.width/GUIPageWidth), Screen.height * (_texture.texture.height / GUIPageHeight));
        }

	}
}
