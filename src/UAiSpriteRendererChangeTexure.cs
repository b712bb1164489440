/*
 * Overwrites the pixels of a renderer's current sprite texture with another sprite's texture, so
 * every sprite cut from that texture shows the new image.
 */
using UnityEngine;

public class UAiSpriteRendererChangeTexure : UnityAIEvent {
    /// <summary>
    /// Walks tran and all its descendants depth first; each renderer whose sprite uses the same
    /// native texture as cmpTexture gets the entry in sprites with the same rect, and keeps its
    /// sprite when none matches.
    /// </summary>
    void SwitchChildSprite(Transform tran, Texture cmpTexture, ref Sprite[] sprites) {
        var render = tran.GetComponent<SpriteRenderer>();
        if(render != null && render.sprite != null && render.sprite.texture.GetNativeTexturePtr() == cmpTexture.GetNativeTexturePtr()) {
            for(int i = 0; i != sprites.Length; ++i) {
                if(render.sprite.rect == sprites[i].rect) {
                    render.sprite = sprites[i];
                    break;
                }
            }
        }

        for(int i = 0; i != tran.childCount; ++i) {
            Transform t = tran.GetChild(i);
            SwitchChildSprite(t, cmpTexture, ref sprites);
        }
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        SpriteRenderer render = parameter[0]._objectV as SpriteRenderer;
        Sprite addSprite = parameter[1]._objectV as Sprite;
        if(addSprite != null && render != null) {
            // Only mip levels both textures have are copied: 4 and 6 levels copy levels 0 to 3.
            // Both textures must be readable from script for GetPixels and SetPixels.
            int num = Mathf.Min(addSprite.texture.mipmapCount, render.sprite.texture.mipmapCount);
            for(int i = 0; i < num; i++) {
                Color[] color = addSprite.texture.GetPixels(i);
                render.sprite.texture.SetPixels(color, i);
            }
            // Apply uploads the changed pixels to the GPU; until then the renderer still draws the
            // old image.
            render.sprite.texture.Apply();
        }

        return UAiEventState.ExitEvent;
    }
}
