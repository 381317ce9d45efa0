/*
 * Keeps this object's local rotation equal to the main camera's local rotation, copying it once
 * every sixth frame instead of every frame.
 */
using UnityEngine;

public class CameraBoard : MonoBehaviour
{
    private Transform m_mainTrans = null;
    private Transform m_cameraTrans = null;
    private int m_nFrame = 0;  //慢一点

    void Start()
    {
        if (m_mainTrans == null)
        {
            m_mainTrans = gameObject.transform;
            m_cameraTrans = Camera.main.transform;
        }
    }

    void Update()
    {
        m_nFrame++;
        if (m_nFrame > 5)
        {
            m_nFrame = 0;
            m_mainTrans.localRotation = m_cameraTrans.localRotation;
        }
    }
}
