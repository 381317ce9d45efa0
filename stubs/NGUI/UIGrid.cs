// Replacement for NGUI (UIGrid, UITable): written from the calls in src/.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // The active children in rows (or columns) of maxPerLine, one cell apart, by name when sorted.
    public void Reposition()
    {
        List<Transform> list = ActiveChildren(transform, sorted);
        for (int i = 0; i < list.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int pos = maxPerLine > 0 ? i % maxPerLine : i;
            Transform t = list[i];
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * pos, -cellHeight * line, z)
                : new Vector3(cellWidth * line, -cellHeight * pos, z);
        }
    }

    // The game's own overload (AuctionGrid passes false): the same layout.
    public void Reposition(bool flag)
    {
        Reposition();
    }

    internal static List<Transform> ActiveChildren(Transform parent, bool sorted)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform t = parent.GetChild(i);
            if (t.gameObject.activeSelf) list.Add(t);
        }
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }
}

public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // The active children in rows of `columns` (0: one row); each takes its widget's size plus padding.
    public void Reposition()
    {
        List<Transform> list = UIGrid.ActiveChildren(transform, sorted);
        float x = 0f, y = 0f, rowHeight = 0f;
        for (int i = 0; i < list.Count; i++)
        {
            if (columns > 0 && i > 0 && i % columns == 0)
            {
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
            Transform t = list[i];
            // Only the child's own UIWidget is measured here, so a child whose widgets sit on
            // objects below it counts as padding only; NGUI's UITable measures the bounds of every
            // widget under the child.
            UIWidget w = t.GetComponent<UIWidget>();
            Vector3 s = t.localScale;
            float width = (w != null ? w.relativeSize.x * s.x : 0f) + padding.x * 2f;
            float height = (w != null ? w.relativeSize.y * s.y : 0f) + padding.y * 2f;
            t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
            x += width;
            if (height > rowHeight) rowHeight = height;
        }
    }
}
