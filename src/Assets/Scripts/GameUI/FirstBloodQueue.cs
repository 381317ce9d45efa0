/*
 * Keeps a process-wide FIFO of up to ten message strings, created on first access to Instance.
 * AddQueue appends, dropping the oldest entry once ten are held, and GetQueue takes from the
 * front.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirstBloodQueue
{
    private static FirstBloodQueue m_Instance;
    public static FirstBloodQueue Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new FirstBloodQueue();
            return m_Instance;
        }
    }

    private const int FirstBloodList_count = 10;//限制只存10个
    private List<string> FirstBloodList = new List<string>();

    public int GetCount()
    {
        return FirstBloodList.Count;
    }

    public void AddQueue(string str)
    {
        if (FirstBloodList.Count < FirstBloodList_count)
        {
            FirstBloodList.Add(str);
        }
        else
        {
            // At capacity the front entry is removed before appending, so adding an eleventh
            // string leaves entries two to eleven.
            FirstBloodList.Remove(FirstBloodList[0]);
            FirstBloodList.Add(str);
        }
    }

    public string GetQueue()
    {
        // An empty queue yields string.Empty rather than null.
        string str = string.Empty;

        if (FirstBloodList.Count > 0)
        {
            str = FirstBloodList[0];
            FirstBloodList.Remove(str);
        }

        return str;
    }

    public void ClearAll()
    {
        FirstBloodList.Clear();
    }
}
