// Replacement for NGUI (BetterList): written from the calls in src/.
using System.Collections.Generic;

public class BetterList<T>
{
    readonly List<T> items = new List<T>();

    /// <summary>
    /// A read-only count backed by a List here; in NGUI, size is a public writable field.
    /// </summary>
    public int size { get { return items.Count; } }

    public T this[int i]
    {
        get { return items[i]; }
        set { items[i] = value; }
    }

    public void Add(T item) { items.Add(item); }

    public bool Remove(T item) { return items.Remove(item); }

    public void Clear() { items.Clear(); }

    public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
}
