/*
 * Mirrors a render texture onto a UI Image. Start builds one texture and sprite, and each
 * LateUpdate copies the render texture into that texture, so the sprite changes without being
 * rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenderTextureToImage : MonoBehaviour 
{
    public RenderTexture _renderTexture;
    public Image _image;
    Texture2D _texture2D;
    Rect _rect;

	// Use this for initialization
	void Start () 
    {
        _texture2D = new Texture2D(_renderTexture.width, _renderTexture.height);
        _rect = new Rect(0, 0, _renderTexture.width, _renderTexture.height);
        _image.sprite = Sprite.Create(_texture2D, _rect, new Vector2(0.5f, 0.5f));

        // Called here once so the image has content from the first frame.
        LateUpdate();
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
        RenderTexture.active = _renderTexture;
        _texture2D.ReadPixels(_rect, 0, 0);
        _texture2D.Apply();
        RenderTexture.active = null;
	}
}
