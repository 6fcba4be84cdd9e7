/*
 * Scales a GUITexture's pixel inset once on Awake so it covers the same share of the screen as it
 * would at the 1280 by 800 reference size.
 */
using UnityEngine;

/// <summary>
/// Resize the GUITexture image size according to device screen size 
/// </summary>

[RequireComponent(typeof(GUITexture))]
public class GUISizeHandler : MonoBehaviour
{
    private float screenWidth = 1280;
    private float screenHeight = 800;

    private GUITexture _guiTexture;
    private void Awake()
    {
        _guiTexture = GetComponent<GUITexture>();
        if (_guiTexture != null)
        {
            resizeTexture();
        }
    }

    private void resizeTexture()
    {
        if (_guiTexture != null && _guiTexture.texture != null)
        {
            // Each side is texture size over reference size times screen size, e.g. 256 / 1280 *
            // 1920 = 384 pixels wide; the inset's position is kept.
            _guiTexture.pixelInset = new Rect(_guiTexture.pixelInset.x, _guiTexture.pixelInset.y,
                _guiTexture.texture.width / screenWidth * Screen.width,
                _guiTexture.texture.height / screenHeight * Screen.height);
        }
    }
}
