/*
 * Pause panel singleton: Awake publishes the instance, Start hides it, and SetShow toggles
 * m_rootUI only on a real change, hiding m_btn91service whenever the panel opens.
 */
using UnityEngine;




public class GameUIPause : MonoBehaviour
{
    private static GameUIPause mInstance = null;
    public GameObject m_btn91service;
    public GameObject m_rootUI;

    public static GameUIPause Instance
    {
        get
        {
            return mInstance;
        }
    }
    void Awake()
    {
        mInstance = this;
    }

    private void Start()
    {
        SetShow(false);
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    public void SetShow(bool bShow)
    {
        if (m_rootUI.activeSelf != bShow)
        {
            m_rootUI.SetActive(bShow);
            if (bShow) 
            {
                m_btn91service.SetActive(false);
            }
        }
    }

}
