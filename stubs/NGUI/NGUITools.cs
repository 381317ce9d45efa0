// Replacement for NGUI (NGUITools, NGUIMath): written from the calls in src/.
using System.Text;
using UnityEngine;

public static class NGUITools
{
    // A copy of the prefab (or a new empty object) placed under the parent, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject("GameObject");
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    // Both ends included.
    public static int RandomRange(int min, int max)
    {
        if (min == max) return min;
        return Random.Range(min, max + 1);
    }

    // Removes the [rrggbb] and [-] colour codes.
    public static string StripSymbols(string text)
    {
        if (text == null) return null;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '[')
            {
                if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') { i += 2; continue; }
                if (i + 7 < text.Length && text[i + 7] == ']' && IsHex(text.Substring(i + 1, 6))) { i += 7; continue; }
            }
            sb.Append(text[i]);
        }
        return sb.ToString();
    }

    static bool IsHex(string s)
    {
        foreach (char c in s)
            if (!System.Uri.IsHexDigit(c)) return false;
        return true;
    }
}

public static class NGUIMath
{
    // 0xRRGGBBAA to a colour.
    public static Color HexToColor(uint val)
    {
        return new Color(((val >> 24) & 0xff) / 255f, ((val >> 16) & 0xff) / 255f, ((val >> 8) & 0xff) / 255f, (val & 0xff) / 255f);
    }

    public static int ColorToInt(Color c)
    {
        return (Byte(c.r) << 24) | (Byte(c.g) << 16) | (Byte(c.b) << 8) | Byte(c.a);
    }

    static int Byte(float f) { return (int)System.Math.Round(Mathf.Clamp01(f) * 255f); }

    // No half-pixel shift is needed where nothing is drawn.
    public static Vector3 ApplyHalfPixelOffset(Vector3 pos) { return pos; }
}
