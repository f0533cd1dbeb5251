/*
 * Gives a GUITexture press feedback by dropping it to quarter opacity on mouse down and restoring
 * the color captured at Start on mouse up.
 */
using UnityEngine;

public class GuiTextureTouchEffect : MonoBehaviour {

    GUITexture _texture;
    Color _original;
    Color TouchColor;
	// Use this for initialization
	void Start () {

        _texture = GetComponent<GUITexture>();
        if (_texture)
        {
            _original = _texture.color;
            // Only alpha changes; the RGB values stay those of the original color.
            TouchColor = new Color(_original.r, _original.g, _original.b, 0.25f);

        }
	}

    void OnMouseDown()
    {
        if (_texture)
        {
            _texture.color = TouchColor;
        }
    }

    void OnMouseUp()
    {
        if(_texture)
        {
            _texture.color = _original;
        }
    }
}
