/*
 * Keeps every instantiated object together with a timer, so objects can be reused by prefab name
 * instead of instantiated again. CreateObject looks for an entry with the same name that is
 * inactive or whose timer has run out, then reactivates and moves it. It instantiates only when no
 * entry fits. PreCreateObject seeds inactive entries, and DestroyObject returns active entries by
 * deactivating them. Nothing deactivates an expired object on its own; expiry only makes it
 * eligible for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool
{
    /// <summary>
    /// Entries are never removed one at a time; only DestroyAllObject and ClearAllObject empty the
    /// list.
    /// </summary>
    List<ObjectAndTime> m_ObjectContainer = new List<ObjectAndTime>();

    public static ObjectPool poolHandle = new ObjectPool();

    public GameObject CreateObject(GameObject prefab, Vector3 position, Quaternion rotation, float endTime = -1)
    {
        if (prefab == null)
            return null;

        foreach (ObjectAndTime t in m_ObjectContainer)
        {
            if (t.m_Obj != null && t.m_Obj.name == prefab.name)
            {
                // A timer of -1 or 0 never expires, so such objects are reused only once they are
                // inactive.
                if (t.m_Obj.activeSelf == false || (t.m_Time > 0 && t.m_Time <= Time.time))
                {
                    t.m_Obj.transform.position = position;
                    t.m_Obj.transform.rotation = rotation;
                    t.m_Obj.SetActive(true);
                    // endTime -1 means no expiry, and -2 means the longest particle start lifetime
                    // with a floor of one second. Any other value is seconds from now. Example:
                    // particles with lifetimes 0.5 and 2.5 give an expiry of Time.time + 2.5; an
                    // object with no particles gives Time.time + 1.
                    if (endTime == -1)
                    {
                        t.m_Time = -1;
                    }
                    else if (endTime == -2)
                    {
                        float fTime = 1;
                        ParticleSystem[] ps = t.m_Obj.GetComponentsInChildren<ParticleSystem>();
                        if (ps.Length > 0)
                        {
                            foreach (ParticleSystem v in ps)
                            {
                                if (v.startLifetime > fTime)
                                    fTime = v.startLifetime;
                            }
                        }
                        t.m_Time = Time.time + fTime;
                    }
                    else
                        t.m_Time = Time.time + endTime;
                    
                    return t.m_Obj;
                }
            }
        }
        //∫œ≤¢
        GameObject obj = (GameObject)GameObject.Instantiate(prefab, position, rotation);
        obj.SetActive(true);
        // Reuse matches on name, so copying the prefab's name drops the clone suffix that
        // Instantiate adds.
        obj.name = prefab.name;
        ObjectAndTime d = new ObjectAndTime();
        d.m_Obj = obj;
        if (endTime == -1)
        {
            d.m_Time = -1;
        }
        else if (endTime == -2)
        {
            float fTime = 1;
            ParticleSystem[] ps = obj.GetComponentsInChildren<ParticleSystem>();
            if (ps.Length > 0)
            {
                foreach (ParticleSystem v in ps)
                {
                    if (v.startLifetime > fTime)
                        fTime = v.startLifetime;
                }
            }
            d.m_Time = Time.time + fTime;
        }
        else
            d.m_Time = Time.time + endTime;

        m_ObjectContainer.Add(d);
        return obj;
    }

    public GameObject CreateObjectByID(GameObject prefab, Vector3 position, Quaternion rotation, int nid)
    {
        if (prefab != null)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(prefab, position, rotation);

            obj.name = prefab.name;
            ObjectAndTime d = new ObjectAndTime();
            d.m_Obj = obj;
            // The ID is stored in the timer slot, so CreateObject later compares a positive value
            // with Time.time as if it were an expiry.
            d.m_Time = nid;
            m_ObjectContainer.Add(d);
            return obj;
        }

        return null;
    }

    public GameObject PreCreateObject(GameObject prefab, Vector3 pp)
    {

        if (prefab != null)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(prefab, pp, Quaternion.identity);
            obj.name = prefab.name;
            ObjectAndTime d = new ObjectAndTime();
            d.m_Obj = obj;
            // A zero timer on an inactive object marks it as free for the next CreateObject of
            // this prefab.
            d.m_Time = 0;
            obj.SetActive(false);
            m_ObjectContainer.Add(d);
            return obj;
        }

        return null;
    }

    public bool DestroyObject(GameObject gobj)
    {
        foreach (ObjectAndTime t in m_ObjectContainer)
        {
            if (t.m_Obj == null)
                continue;

            // Only active entries match. Anything else, including an object that is already
            // deactivated, is destroyed outright and false is returned.
            if (t.m_Obj.activeSelf
             && t.m_Obj.name == gobj.name
             && t.m_Obj.GetInstanceID() == gobj.GetInstanceID())
            {
                t.m_Obj.SetActive(false);
                return true;
            }
        }

        GameObject.Destroy(gobj);

        return false;
    }

    public void DestroyAllObject()
    {
        foreach (ObjectAndTime t in m_ObjectContainer)
        {
            if (t.m_Obj != null)
            {
                GameObject.Destroy(t.m_Obj);
                t.m_Obj = null;
            }
        }
        m_ObjectContainer.Clear();
    }

    public void ClearAllObject()
    {
        // Forgets the entries without destroying their objects, unlike DestroyAllObject.
        m_ObjectContainer.Clear();
    }
}
