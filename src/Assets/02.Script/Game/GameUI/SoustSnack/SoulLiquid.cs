/*
 * Moves this object along the straight line from m_MinPos to m_MaxPos, following a rate from 0 (at
 * m_MinPos) to 1 (at m_MaxPos). SetDestRate starts an animated move, and Update advances it by
 * m_Speed per second until the target is reached. SetRateImmediately jumps straight to a rate. The
 * rate starts at 1.
 */
using UnityEngine;

public class SoulLiquid : MonoBehaviour
{
    public Transform m_MaxPos;
    public Transform m_MinPos;
    public float m_Speed = 1.0f;

    /// <summary>
    /// True while an animated move is running; cleared once the rate reaches m_DestRate.
    /// </summary>
    private bool m_bMove;
    private float m_CurrentRate = 1.0f;
    private float m_DestRate = 0.0f;
    /// <summary>
    /// True when the rate must rise toward m_DestRate, false when it must fall.
    /// </summary>
    private bool m_bAddOrDesc;

    void Update()
    {
        // Example: at m_Speed 1, a move from 1.0 down to 0.25 lasts 0.75 seconds, and an overshoot
        // in the last frame is snapped back to the target.
        if (m_bMove == true)
        {
            if (m_bAddOrDesc == true)
            {
                m_CurrentRate += m_Speed * Time.deltaTime;
                if (m_CurrentRate >= m_DestRate)
                {
                    m_CurrentRate = m_DestRate;
                    m_bMove = false;
                }
            }
            else
            {
                m_CurrentRate -= m_Speed * Time.deltaTime;
                if (m_CurrentRate <= m_DestRate)
                {
                    m_CurrentRate = m_DestRate;
                    m_bMove = false;
                }
            }
            if(this.gameObject.activeSelf == true)
            {
                this.transform.position = m_MinPos.position + (m_MaxPos.position - m_MinPos.position) * m_CurrentRate;
            }
        }
    }

    public void SetDestRate(float fRate)
    {
        m_DestRate = fRate;
        // Clamped to 0..1; if the clamped target equals the current rate, no move starts.
        if (m_DestRate > 1.0f)
        {
            m_DestRate = 1.0f;
        }
        if (m_DestRate <0)
        {
            m_DestRate = 0;
        }
        if (m_DestRate != m_CurrentRate)
        {
            m_bMove = true;
            if (m_DestRate > m_CurrentRate)
            {
                m_bAddOrDesc = true;
            }
            else
            {
                m_bAddOrDesc = false;
            }
        }
    }

    //直接设置，不要动画效果
    public void SetRateImmediately(float fRate)
    {
        m_DestRate = fRate;
        // Not clamped, and m_bMove is left set; a running move ends on the next Update, because
        // the overshoot check snaps back to the equal target.
        m_CurrentRate = fRate;
        if (this.gameObject.activeSelf == true)
        {
            this.transform.position = m_MinPos.position + (m_MaxPos.position - m_MinPos.position) * m_CurrentRate;
        }
    }
}
