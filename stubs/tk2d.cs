// Stand-in for 2D Toolkit: sprites, tiled sprites, the sprite animator and the button, with the
// members that the game's scripts call. The art is missing, so the sprite collection holds blank
// placeholders: every name is found and keeps its id, and a sprite set by id shows that name.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
    internal static readonly List<string> names = new List<string>();

    public int GetSpriteIdByName(string name)
    {
        if (!names.Contains(name)) names.Add(name);
        return names.IndexOf(name);
    }
}

public class tk2dSprite : MonoBehaviour
{
    static readonly tk2dSpriteCollectionData collection = new tk2dSpriteCollectionData();
    internal string spriteName;

    /// <summary>Its alpha is how the scripts show and hide things.</summary>
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int SortingOrder;
    public tk2dSpriteCollectionData Collection => collection;

    public void SetSprite(int spriteId)
    {
        spriteName = tk2dSpriteCollectionData.names[spriteId];
        Engine.Trace("sprite " + name + " " + spriteName);
    }
}

public class tk2dTiledSprite : tk2dSprite
{
    public Vector2 dimensions;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public void Play() => Engine.Trace("animation " + name + " play");
    public void Stop() => Engine.Trace("animation " + name + " stop");
}

/// <summary>A touch on its object sends TouchDown, with the button's value, to the target object.</summary>
public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public int messageValue;
    public string TouchDown;

    void OnMouseDown()
    {
        if (enabled) Engine.Send(targetObject, TouchDown, messageValue);
    }
}
