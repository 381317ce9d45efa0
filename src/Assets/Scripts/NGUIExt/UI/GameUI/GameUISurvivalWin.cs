/*
 * Publishes the survival win panel through Instance from Awake to OnDestroy, and Start hides its
 * root object. SetShow calls SetActive only when the state actually changes.
 */
using UnityEngine;

public class GameUISurvivalWin : MonoBehaviour
{
    static GameUISurvivalWin mInstance = null;

    public GameObject m_rootUI = null;

    public static GameUISurvivalWin Instance
    {
        get { return mInstance; }
    }

    public void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        mInstance = null;
    }

    void Start()
    {
        SetShow(false);
    }

    public void SetShow(bool bShow)
    {
        if (m_rootUI.activeSelf != bShow)
            m_rootUI.SetActive(bShow);
    }
}
