/*
 * Moves to a chosen ground point and restarts its falling-ice effect object every m_Interval
 * seconds.
 */
using UnityEngine;

// 暴风雪: 放在选中的地面位置, 每隔 m_Interval 重新播放落冰特效
public class Blizzard : MonoBehaviour
{
    public float m_Interval = 1.0f;
    public GameObject m_FallEffect;

    float m_NextTime = 0.0f;

    public void AdjustPosByEndPos(Vector3 endPos)
    {
        transform.position = endPos;
        // Setting the next time to now makes the first replay happen on the next Update.
        m_NextTime = Time.time;
    }

    void Update()
    {
        if (m_FallEffect == null || m_Interval <= 0 || Time.time < m_NextTime)
        {
            return;
        }
        m_NextTime = Time.time + m_Interval;
        m_FallEffect.SetActive(false);
        m_FallEffect.SetActive(true);
    }
}
