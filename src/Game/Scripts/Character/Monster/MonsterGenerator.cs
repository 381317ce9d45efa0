/*
 * Loads monster prefabs from per-monster asset bundles into a fixed number of slots and hands them
 * out once every slot has finished loading. InitNumber sizes the slots, AddMonster starts
 * downloads, LoadMonsterAsset is polled until it returns true, and GetMonsterObject then returns
 * the loaded prefabs. ReleaseAssetData unloads the bundles and drops the slot array, so InitNumber
 * must run again before more monsters are added.
 */
using UnityEngine;
using System.Text;

public class MonsterGenerator
{
    private struct AssetStruct
    { 
        public string m_name;
        public WWW m_WWW;
        public AssetBundleRequest m_Request;
    }
    
    /// <summary>
    /// A slot is free while its m_WWW is null.
    /// </summary>
    private AssetStruct[] m_MonsterAssets;
    private int m_nNumber;
    private StringBuilder m_Path;
    private bool m_bAllOK;
	
    public MonsterGenerator()
    {
        string path = ResourcePath.GetPath() + "EN/";
        m_Path = new StringBuilder(path);
    }
 
    public void InitNumber(int nNumber)
    {
        // Releasing always leaves the array null, so the array below is always reallocated.
        if (m_MonsterAssets != null)
            ReleaseAssetData();
        if (m_MonsterAssets == null)
        {
            m_nNumber = nNumber;
            m_MonsterAssets = new AssetStruct[nNumber];
            for (int i = 0; i < m_nNumber; ++i)
            {
                m_MonsterAssets[i].m_WWW = null;
                m_MonsterAssets[i].m_Request = null;
            }
        }
    }

	public void AddMonster(string id)
    {    
        int freeIndex = -1;
        // Finds the first free slot and returns early if this id is already queued.
        for (int i = 0; i < m_nNumber; ++i)
        {
            if (m_MonsterAssets[i].m_WWW != null)
            {
                if (m_MonsterAssets[i].m_name == id)
                    return;
            }
            else if (freeIndex == -1)
            {
                freeIndex = i;
            }
        }
        // When every slot is taken, the id is dropped without notice.
        if (freeIndex >= 0 && freeIndex < m_nNumber)
        {
            m_MonsterAssets[freeIndex].m_name = id;
            m_MonsterAssets[freeIndex].m_WWW = new WWW(GetResourcePath(id));
        }
        // Forces LoadMonsterAsset to scan the slots again.
        m_bAllOK = false;
    }
    
    /// <summary>
    /// Each call moves at most one slot forward, so it must be polled, for example once per frame,
    /// until it returns true.
    /// </summary>
    public bool LoadMonsterAsset()
    {
        if (m_bAllOK)
            return true;
        bool bLoaded = true;
        for (int i = 0; i < m_nNumber; ++i)
        {
            if (m_MonsterAssets[i].m_WWW != null)
            {
                if (!m_MonsterAssets[i].m_WWW.isDone)
                {
                    bLoaded = false;
                    break;
                }
                if (m_MonsterAssets[i].m_Request == null)
                {
                    AssetBundle ab = m_MonsterAssets[i].m_WWW.assetBundle;
                    if (ab == null)
                        continue;
                    m_MonsterAssets[i].m_Request = ab.LoadAsync(m_MonsterAssets[i].m_name, typeof(GameObject));
                    bLoaded = false;
                    break;
                }
                if (!m_MonsterAssets[i].m_Request.isDone)
                {
                    bLoaded = false;
                    break;
                }
            }
        }        
        m_bAllOK = bLoaded;
        return m_bAllOK;
    }
    
    public GameObject GetMonsterObject(string id)
    {
        if (!m_bAllOK)
            return null;
        for (int i = 0; i < m_nNumber; ++i)
        {
            if (m_MonsterAssets[i].m_name == id)
            {
                if (m_MonsterAssets[i].m_Request == null)
                    return null;
                return (GameObject)m_MonsterAssets[i].m_Request.asset;
            }
        }
        return null;
    }
    
    public void ReleaseAssetData()
    {
        for (int i = 0; i < m_nNumber; ++i)
        {
            if (m_MonsterAssets[i].m_WWW != null)
            {
                if (m_MonsterAssets[i].m_WWW.assetBundle != null)
                    m_MonsterAssets[i].m_WWW.assetBundle.Unload(true);
                m_MonsterAssets[i].m_WWW.Dispose();
                m_MonsterAssets[i].m_WWW = null;
                m_MonsterAssets[i].m_Request = null;
            }
        }
        m_MonsterAssets = null;
        m_bAllOK = false;
    }
    
    private string GetResourcePath(string id)
    {
        // For an id of "A1" this gives the path prefix followed by "EN/A1.assetBundle".
        return m_Path.ToString()+id+".assetBundle";
    }
}
