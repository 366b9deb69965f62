/*
 * Swaps the sibling Image's sprite by name, using a list of named sprites edited in the inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UIImageSpriteSwitch : MonoBehaviour
{
    [Serializable]private struct NamedSprite
    {
        public string name;
        public Sprite sprite;
    }

    [SerializeField] List<NamedSprite> spriteList = new List<NamedSprite>();

    Image imageComponent;

    public void SwitchSprite(string key, bool setNativeSize = false)
    {
        // The Image is fetched lazily on first use. If none is found, the call does nothing.
        if (imageComponent == null)
        {
            imageComponent = GetComponent<Image>();

            if (imageComponent == null)
            {
                return;
            }
        }

        // An unknown key yields null, which clears the sprite rather than keeping the old one.
        imageComponent.sprite = GetSpriteWithKey(key);

        // SetNativeSize resizes the rect to the new sprite's pixel size; with a null sprite there
        // is nothing to size from.
        if (setNativeSize)
        {
            imageComponent.SetNativeSize();
        }
    }
    
    /// <summary>
    /// Linear search that returns the first entry whose name equals key, so duplicate names shadow
    /// later entries.
    /// </summary>
    Sprite GetSpriteWithKey(string key)
    {
        if (spriteList == null)
        {
            return null;
        }

        foreach (var item in spriteList)
        {
            if (item.name == key)
            {
                return item.sprite;
            }
        }

        return null;
    }
}
