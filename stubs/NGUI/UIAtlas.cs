// Replacement for NGUI (UIAtlas, UIFont): written from the calls in src/.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public enum Coordinates { Pixels, TexCoords }

    public class Sprite
    {
        public string name;
        public Rect outer;
        public Rect inner;
    }

    public Material spriteMaterial;
    public Coordinates coordinates = Coordinates.Pixels;
    public List<Sprite> spriteList = new List<Sprite>();

    /// <summary>
    /// Searches only this atlas's own list; NGUI's atlas first hands the lookup to its replacement
    /// atlas when it has one.
    /// </summary>
    public Sprite GetSprite(string name)
    {
        foreach (Sprite s in spriteList)
            if (s.name == name) return s;
        return null;
    }

    public BetterList<string> GetListOfSprites()
    {
        BetterList<string> list = new BetterList<string>();
        foreach (Sprite s in spriteList) list.Add(s.name);
        return list;
    }
}

public class UIFont : MonoBehaviour
{
    public UIAtlas atlas;
    public string spriteName;
    public UIFont replacement;
    public int verticalSpacing;
}
