/*
 * A barrier that opens once all its keys have been reported. Start copies m_KeyList into the
 * working list m_Keys. Each KeyTouched call removes one matching id, and when the list is empty
 * UnLock disables the collider and switches the normal effect off and the end effect on. ResetStop
 * adds the key ids back and re-enables the collider.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stopper : MonoBehaviour
{
    public int[] m_KeyList;

    List<int> m_Keys = new List<int>();

    bool m_UnLocked;
    public GameObject m_EffectNormal;
    public GameObject m_EffectEnd;

	// Use this for initialization
	void Start ()
    {
        foreach (int k in m_KeyList)
        {
            m_Keys.Add(k);
        }

        if (m_EffectEnd)
            m_EffectEnd.SetActive(false);
    }

    public void KeyTouched(int nKeyId)
    {
        if (m_UnLocked)
            return;
        // Only the first matching occurrence is removed, and the break ends the loop before the
        // changed list is enumerated again. Example: with keys {3,5}, KeyTouched(5) leaves {3},
        // then KeyTouched(3) leaves {} and unlocks. An unknown id leaves the count unchanged.
        foreach(int i in m_Keys)
        {
            if (i == nKeyId)
            {
                m_Keys.Remove(i);
                break;
            }
        }

        // With an empty m_KeyList, the first KeyTouched call unlocks the barrier.
        if (m_Keys.Count <= 0)
        {
            UnLock();
        }
    }

    public void ResetStop()
    {
        foreach (int k in m_KeyList)
        {
            m_Keys.Add(k);
        }
        if (gameObject.collider)
            gameObject.collider.enabled = true;
    }

    public void UnLock()
    {
        m_UnLocked = true;

        // Disabling the collider is what lets characters pass the barrier; ResetStop turns it back
        // on.
        if( gameObject.collider )
            gameObject.collider.enabled = false;

        if (m_EffectNormal)
            m_EffectNormal.SetActive(false);
        if (m_EffectEnd)
            m_EffectEnd.SetActive(true);
    }

    /// <summary>
    /// 网络触发器解锁命令(做为网络触发器的消息回执函数)
    /// </summary>
    public void DoUnlock()
    {

    }

    /// <summary>
    /// 获得网络命令(做为自己发送网络触发器的返回接口)
    /// </summary>
    public void OnUnlock()
    {

    }
}
