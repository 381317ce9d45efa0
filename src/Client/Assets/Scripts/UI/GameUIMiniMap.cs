using UnityEngine;

// Mini Map panel for display map and position
public class GameUIMiniMap : MonoBehaviour
{
    // top left position of radar on minimap
    public Transform m_mapRadarTopLeftPos;

    // bottom right position of radar on minimap
    public Transform m_mapRadarBottomRightPos;

    private static GameUIMiniMap mInstance = null;

    public static GameUIMiniMap Instance
    {
        get
        {
            return mInstance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        mInstance = this;
    }

    // Use this for destroy
    private void OnDestroy()
    {
        mInstance = null;
    }
}
