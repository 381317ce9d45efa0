// Replacement for NGUI (UITextList): written from the calls in src/.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public float maxHeight;
    public int maxEntries = 50;
    readonly List<string> lines = new List<string>();

    // Adds a line (the oldest go past maxEntries) and shows all of them on textLabel.
    public void Add(string text)
    {
        lines.Add(text);
        while (maxEntries > 0 && lines.Count > maxEntries) lines.RemoveAt(0);
        Show();
    }

    public void Clear()
    {
        lines.Clear();
        Show();
    }

    public int GetTotalLinesNum()
    {
        int n = 0;
        foreach (string line in lines) n += line.Split('\n').Length;
        return n;
    }

    void Show()
    {
        if (textLabel != null) textLabel.text = string.Join("\n", lines.ToArray());
    }
}
