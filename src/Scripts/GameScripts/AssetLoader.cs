/*
 * On start, looks up a cached object using m_AssetID as a string key and assigns it as this
 * object's MeshRenderer material; nothing is loaded when NvMachine is set, the ID is not positive,
 * or the key is missing.
 */
using UnityEngine;

public class AssetLoader : MonoBehaviour
{

    public int m_AssetID = 0;
    MeshRenderer m_Render;

    void Start()
    {
        if (NvEffect.Instance.NvMachine == true)//如果是奇葩机是没有资源的，直接return掉，以免报错
            return;
        if (m_Render == null)
        {
            m_Render = gameObject.GetComponent<MeshRenderer>();
            LoadMaterials();
        }

    }

    void LoadMaterials()
    {
        if (m_AssetID > 0)
        {
            Object goj = DontDeotroyInstance.m_Instance.GetDontDestroyObject(m_AssetID.ToString());
            if (goj == null)
                return;
            // The cached Object is cast directly, so the entry stored under this ID must be a
            // Material.
            m_Render.material = (Material)goj;
        }
    }

}
