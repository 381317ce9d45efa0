/*
 * Turns its GameObject off m_Time seconds after each enable; an m_Time of zero or less keeps it
 * on.
 */
using UnityEngine;

public class DisableInTime : MonoBehaviour
{
    public float m_Time;

    void OnEnable()
    {
        if (m_Time > 0)
        {
            Invoke("DisableThis", m_Time);
        }
    }

    void DisableThis()
    {
        this.gameObject.SetActive(false);
    }
}
