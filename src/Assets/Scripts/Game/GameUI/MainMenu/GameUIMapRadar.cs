/*
 * Toggles between the big map and the mini radar map. SetBigMapShow activates or hides m_bigMapUI
 * and switches RadarMap to the matching view. When opening, it also labels the big map with the
 * name of the hero's current scene, and Start forces the closed state.
 */
using Networking;
using UnityEngine;

public class GameUIMapRadar : MonoBehaviour
{
	private static GameUIMapRadar mInstance;
    public Transform m_mapRadarTopLeftPos;
    public Transform m_mapRadarBottomRightPos;
    public GameObject m_bigMapUI;
    public UILabel m_mapName;

    public static GameUIMapRadar Instance
    {
        get
        {
            return mInstance;
        }
    }

    public void SetBigMapShow(bool bValue)
    {
        // Does nothing when the requested state already matches, so RadarMap is switched only on a
        // real change. When Start hides a big map that is already inactive, RadarMap is left
        // untouched.
        if (m_bigMapUI.activeSelf != bValue)
        {
            m_bigMapUI.SetActive(bValue);

            if (bValue)
            {
                if (RadarMap.Instance != null)
                {
                    RadarMap.Instance.ShowBigMap();
                }
                if (m_mapName != null)
                {
                    // The label keeps its previous text when no scene info matches the hero's map
                    // id.
                    SceneInfo sceneInfo = GameConfig.Instance.SceneInfoConfigs.FindSceneInfo(Hero.MyHero.SceneMapId);
                    if (sceneInfo != null)
                    {
                        m_mapName.text = sceneInfo.m_DescName;
                    }
                }
            }
            else
            {
                if (RadarMap.Instance != null)
                {
                    RadarMap.Instance.ShowMiniMap();
                }
            }
        }
    }

    void Awake()
	{
        mInstance = this;
	}

    void OnDestroy()
    {
        mInstance = null;
    }

	// Use this for initialization
	void Start ()
    {
        SetBigMapShow(false);
	}
}
