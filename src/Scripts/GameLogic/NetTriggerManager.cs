/*
 * A scene-wide singleton registry of NetTrigger and TransDoor objects. Start collects the
 * instances already in the scene, and the Add methods register later ones while rejecting ids that
 * are already present. ActiveTrigger finds a trigger by id and unlocks it at most once,
 * remembering handled ids in m_ActiveIdList. Instance is set in Awake and cleared in OnDestroy, so
 * callers get null before Awake or after destruction.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetTriggerManager : MonoBehaviour
{
    static NetTriggerManager mInstance;
    public static NetTriggerManager Instance
    {
        get { return mInstance; }
    }

    List<NetTrigger> m_NetTriggerList = new List<NetTrigger>();
    List<int> m_ActiveIdList = new List<int>();

    List<TransDoor> m_TransDoorList = new List<TransDoor>();

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    // Use this for initialization
    void Start()
    {
        // Objects found here are added without the id check used by AddTrigger, so a later
        // AddTrigger call for one of them is rejected as a repeat.
        NetTrigger[] nts = FindObjectsOfType(typeof(NetTrigger)) as NetTrigger[];
        foreach (NetTrigger nt in nts)
        {
            m_NetTriggerList.Add(nt);
        }

        TransDoor[] tds = FindObjectsOfType(typeof(TransDoor)) as TransDoor[];
        foreach (TransDoor td in tds)
        {
            m_TransDoorList.Add(td);
        }
    }

    public void AddTrigger(NetTrigger nt)
    {
        // This is a linear scan. On a duplicate id the first registered object wins, and the new
        // one is only logged.
        foreach (NetTrigger n in m_NetTriggerList)
        {
            if (n.m_Id == nt.m_Id)
            {
                print("Repeat id of NetTrigger " + n.m_Id);
                return;
            }
        }

        m_NetTriggerList.Add(nt);
    }

    public void AddTransDoor(TransDoor td)
    {
        foreach (TransDoor t in m_TransDoorList)
        {
            if (t.m_NetId == td.m_NetId)
            {
                print("Repeat id of TransDoor " + t.m_NetId);
                return;
            }
        }

        m_TransDoorList.Add(td);
    }

    public void ActiveTrigger(int nId)
    {
        // The first registered trigger with a matching id is used; an unknown id is logged and
        // ignored.
        NetTrigger tg = null;
        foreach (NetTrigger n in m_NetTriggerList)
        {
            if (n.m_Id == nId)
            {
                tg = n;
                break;
            }
        }
        if (tg == null)
        {
            print("NetTrigger Not Found id " + nId);
            return;
        }

        // Ids that were already activated return silently, so a repeated activation for the same
        // id never runs DoUnlock twice.
        foreach (int i in m_ActiveIdList)
        {
            if (i == nId)
            {
                return;
            }
        }
        
        tg.DoUnlock();

        // The id is recorded only after DoUnlock has run on the found trigger.
        m_ActiveIdList.Add(nId);
    }

    public void TransDoorStateChange(int nid, int ns)
    {
    }
}
