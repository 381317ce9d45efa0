/*
 * Caches each GameObject's Health and MonsterAI components behind a scene singleton so repeated
 * lookups skip GetComponent.
 */
using System.Collections.Generic;
using UnityEngine;
//组件缓存

public class ObjComponent
{
    public Health m_health = null;

    public MonsterAI m_mai = null;

}

public class ObjCahe : MonoBehaviour
{
    private static ObjCahe mInstance = null;

    public static ObjCahe Instance
    {
        get { return mInstance; }
    }

    Dictionary<GameObject, ObjComponent> m_ObjDict = new Dictionary<GameObject, ObjComponent>();

    void Awake()
    {
        // The last instance to wake becomes the singleton.
        mInstance = this;
    }

    void OnDestroy()
    {
        m_ObjDict.Clear();
        mInstance = null;
    }

    void Start()
    {

    }


    public ObjComponent GetObjComponent(GameObject obj)
    {
        // The entry is built on first request only, so components added to the object later are
        // not picked up; entries are dropped only in OnDestroy.
        if (!m_ObjDict.ContainsKey(obj))
        {
            ObjComponent sCom = new ObjComponent();
            sCom.m_health = obj.GetComponent<Health>();
            sCom.m_mai = obj.GetComponent<MonsterAI>();
            
            m_ObjDict.Add(obj, sCom);
        }

        return m_ObjDict[obj];
    }
}
