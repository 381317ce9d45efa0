/*
 * Resets MapManager's slots, then hands it this scene's map prefabs on Start.
 */
using UnityEngine;
public class MapPrefab : MonoBehaviour {
    public GameObject[] m_MapPrefab;
    void Start()
    {
        MapManager.Instance.ClearMapData();
        MapManager.Instance.SavePrefabData(m_MapPrefab);
    }
}
