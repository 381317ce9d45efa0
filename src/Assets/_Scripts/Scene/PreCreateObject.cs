/*
 * At Awake, fills the shared ObjectPool with m_number inactive copies of each listed prefab. Later
 * CreateObject calls for those prefabs can then reuse the copies instead of instantiating new
 * ones.
 */
using UnityEngine;

public class PreCreateObject : MonoBehaviour
{
    public PrefabData[] m_Data;
    #region ‘≠π•ƒ‹
    void Awake()
    {
        foreach (PrefabData v in m_Data)
        {
            for (int i = 0, imax = v.m_number; i < imax; ++i)
            {
                ObjectPool.poolHandle.PreCreateObject(v.m_prefab, Vector3.zero);
            }
        }
    } 
    #endregion

    [System.Serializable]
    public class PrefabData
    {
        public int m_number;
        public GameObject m_prefab;
    }
}
