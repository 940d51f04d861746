using UnityEngine;
using System;

/// <summary>
/// Dresses an animated fighter in another skin. The animator keeps showing the frames of the base
/// sheet; after it has run, each frame is swapped for the frame of the same number ("_N") from the
/// skin's sheet in Resources/Skins. spriteSheet is any sprite of that sheet (Enemies.GetSkin gives
/// its first one), so its name up to the '_' names the sheet.
/// </summary>
public class ReSkinAnimation : MonoBehaviour
{
    public Sprite spriteSheet;

    private string loadedSkin;
    private Sprite[] skinSprites;

    void LateUpdate()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteSheet == null || spriteRenderer.sprite == null)
            return;

        string skin = spriteSheet.name.Substring(0, spriteSheet.name.IndexOf('_'));
        if (skin != loadedSkin)
        {
            skinSprites = Resources.LoadAll<Sprite>("Skins/" + skin);
            loadedSkin = skin;
        }

        // The skin's frame of the same number: the body sprite's name with the skin in place of its sheet
        // (the frame number, with its '_', as the other scripts read it from the sprite name).
        string skinnedName = skin + spriteRenderer.sprite.name.Substring(spriteRenderer.sprite.name.IndexOf('_'));
        Sprite skinned = Array.Find(skinSprites, s => s.name == skinnedName);
        if (skinned != null)
            spriteRenderer.sprite = skinned;
    }
}
