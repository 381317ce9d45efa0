/*
 * One-shot activation: the first ActiveTrigger call enables every listed object and plays
 * m_AniName, and later calls do nothing.
 */
using UnityEngine;

// BOSS出场触发: 激活物体并播放吼叫动画(只触发一次)
public class BossTrigger : MonoBehaviour
{
    public GameObject[] m_ActiveObjects;
    public Animation m_Animation;
    public string m_AniName = "";

    bool m_bActived = false;

    public void ActiveTrigger()
    {
        if (m_bActived)
        {
            return;
        }
        // The flag is set before any work, so a repeated call, even a nested one, returns at once.
        m_bActived = true;

        if (m_ActiveObjects != null)
        {
            foreach (GameObject go in m_ActiveObjects)
            {
                if (go != null)
                {
                    go.SetActive(true);
                }
            }
        }

        // An empty m_AniName means activation without animation.
        if (m_Animation != null && m_AniName != "")
        {
            m_Animation.Play(m_AniName);
        }
    }
}
