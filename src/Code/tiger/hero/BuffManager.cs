using UnityEngine;
using System.Collections.Generic;

// The hero's buffs granted by the server (op 153: buff id -> seconds left), counted down each frame
// by GameLogicController and cleared with the hero's data.
public class BuffManager
{
    private static BuffManager mInstance = null;
    public static BuffManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new BuffManager();
            }
            return mInstance;
        }
    }

    // buff id -> Time.time at which the buff ends
    private Dictionary<int, float> m_BuffEndTime = new Dictionary<int, float>();
    private List<int> m_TmpEnded = new List<int>();

    public void SetBuffInfo(Dictionary<byte, object> parameters)
    {
        if (parameters == null)
        {
            return;
        }
        foreach (KeyValuePair<byte, object> item in parameters)
        {
            int nLeftSec = System.Convert.ToInt32(item.Value);
            if (nLeftSec <= 0)
            {
                m_BuffEndTime.Remove(item.Key);
            }
            else
            {
                m_BuffEndTime[item.Key] = Time.time + nLeftSec;
            }
        }
    }

    public void Update()
    {
        if (m_BuffEndTime.Count == 0)
        {
            return;
        }
        m_TmpEnded.Clear();
        foreach (KeyValuePair<int, float> item in m_BuffEndTime)
        {
            if (item.Value <= Time.time)
            {
                m_TmpEnded.Add(item.Key);
            }
        }
        foreach (int nBuffID in m_TmpEnded)
        {
            m_BuffEndTime.Remove(nBuffID);
        }
    }

    public void Clear()
    {
        m_BuffEndTime.Clear();
    }
}
