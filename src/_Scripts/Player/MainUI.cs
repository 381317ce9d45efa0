using UnityEngine;

// The prototype's main UI (object tagged "UICode"): PlayerProperty hands it the local player on Start.
public class MainUI : MonoBehaviour
{
    private GameObject m_localPlayer;

    public void SetLocalPlayer(GameObject player)
    {
        m_localPlayer = player;
    }
}
