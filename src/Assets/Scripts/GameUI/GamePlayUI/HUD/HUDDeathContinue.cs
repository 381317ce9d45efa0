/*
 * Revive button: revives the local player, clears action cooldowns and returns to the main HUD.
 */
using UnityEngine;

/// <summary>
/// 死亡以后的复活按钮
/// </summary>
public class HUDDeathContinue : MonoBehaviour {

    PlayerController m_pcl = null;

    /// <summary>
    /// Finds the PlayerController once from the local player transform and caches it. The HUD
    /// returns to the main state even if no controller is found.
    /// </summary>
    void OnClick()
    {
        if (m_pcl == null)
        {
            if (RoleTransformDict.Instance.m_LocalPlayerTrans)
            {
                m_pcl = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>();
            }
        }
        if (m_pcl)
        {
            m_pcl.DoRevive();
            ActionManager.Instance.CleanCD();
        }

        GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
    }
}
