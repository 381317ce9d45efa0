/*
 * Manages timed lifetimes of effect objects in two ways. EffectLifeController, placed on a pooled
 * effect, re-enables its listed child objects on every enable and then runs its timers to hide
 * itself or return it to the pool. EffectTimeMgr keeps a map from effect id to deadline and
 * object, refreshed through AddEffectTime, ResetEffectTime and CheckHasEffect, and every sixth
 * frame it returns expired objects to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectLifeController : MonoBehaviour
{
    void Start()
    {
    }
    void OnEnable()
    {
        int nLength = ObjectData.Length;
        if (nLength > 0)
        {
            for (int i = 0; i < nLength; i++)
            {
                ObjectData[i].SetActive(true);
            }
        }
        // A coroutine starts if either timer is set. closeTime is counted from enable, so the
        // second wait in OnController is closeTime minus showtime.
        if (showtime > 0 || closeTime > showtime)
        {
            StartCoroutine(OnController());
        }
    }
    public float closeTime = 0;
    public float showtime = 1;
    public GameObject[] ObjectData;

    IEnumerator OnController()
    {
        if (showtime > 0)
        {
            yield return new WaitForSeconds(showtime);
            this.gameObject.SetActive(false);
        }
        if (closeTime > showtime)
        {
            yield return new WaitForSeconds(closeTime - showtime);
            ObjectPool.poolHandle.DestroyObject(this.gameObject);
        }
    }

}

public class TimeAndObject
{
    public float tm;
    public GameObject obj;
}
public class EffectTimeMgr : MonoBehaviour
{
    /// <summary>
    /// Maps an effect id to its absolute deadline in Time.time seconds and the object to release.
    /// </summary>
    public Dictionary<int, TimeAndObject> m_effects = new Dictionary<int, TimeAndObject>();
    /// <summary>
    /// Scratch buffer for expired ids, needed because entries can't be removed while the map is
    /// being enumerated. At most 256 entries leave per sweep, and the rest wait for the next sweep.
    /// </summary>
    public int[] m_removeTable = new int[256];
    void Start()
    {

    }
    int i = 0;
    int m_ntick = 0;
    void Update()
    {
        // Skips five frames and sweeps on the sixth, as m_ntick counts from 0 to 5.
        if (m_ntick < 5)
        {
            m_ntick++;
            return;
        }
        m_ntick = 0;

        float tm = Time.time;
        int nremove = 0;
        foreach (int id in m_effects.Keys)
        {
            if (m_effects[id].tm <= tm && nremove < 256)
            {
                m_removeTable[nremove] = id;
                nremove++;
            }
        }

        for (int i = 0; i < nremove;i++ )
        {
            int id = m_removeTable[i];

            if (m_effects[id].obj.transform.parent != null)
            {
                m_effects[id].obj.transform.parent = null;
            }

            ObjectPool.poolHandle.DestroyObject(m_effects[id].obj);
            m_effects.Remove(id);
        }

        
    }

    public void AddEffectTime(int nId, GameObject obj, float tm)
    {
        // An existing id only gets a new deadline: the obj argument is ignored and the first
        // object stays.
        if (m_effects.ContainsKey(nId))
        {
            m_effects[nId].tm = Time.time + tm;
        }
        else
        {
            TimeAndObject to = new TimeAndObject();
            to.tm = Time.time + tm;
            to.obj = obj;
            m_effects.Add(nId, to);
        }
    }
    public bool HasEffect(int nId)
    {
        if (m_effects.ContainsKey(nId))
        {
            return true;
        }

        return false;
    }
    public void ResetEffectTime(int nId, float tm)
    {
        if (m_effects.ContainsKey(nId))
        {
            m_effects[nId].tm = Time.time + tm;
        }
    }

    /// <summary>
    /// Works like ResetEffectTime, but also reports whether the id was present.
    /// </summary>
    public bool CheckHasEffect(int nId, float tm)
    {
        if (m_effects.ContainsKey(nId))
        {
            m_effects[nId].tm = Time.time + tm;
            return true;
        }

        return false;
    }
}
