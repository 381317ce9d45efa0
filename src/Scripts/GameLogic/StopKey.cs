/*
 * One key belonging to a Stopper. When the player walks in (in multiplayer, only the master
 * player), OnTouched first notifies an optional NetTrigger so the unlock reaches the server. Then
 * DoUnlock marks the key touched, reports m_nKeyId to m_Receiver and swaps the normal effect for
 * the end effect. IsHit and m_Touched both block further touches.
 */
using UnityEngine;

public class StopKey : MonoBehaviour
{
    public Stopper m_Receiver;
    public int m_nKeyId;

    public GameObject m_EffectNormal;
    public GameObject m_EffectEnd;

    bool m_Touched;

    public bool IsHit;

    public NetTrigger m_NetT;

    // Use this for initialization
    void Start()
    {
        if (m_EffectEnd)
            m_EffectEnd.SetActive(false);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (IsHit)
            return;

        if (m_Touched)
            return;

        if (other.CompareTag("Player"))
        {
            bool IsSolo = true;
            // In multiplayer only a role flagged IsMaster counts; other roles and objects without
            // RoleData are ignored.
            if (Game.Instance.IsMultiPlayer)
            {
                RoleData rd = other.gameObject.GetComponent<RoleData>();
                if (rd != null && rd.IsMaster)
                {
                    IsSolo = true;
                }
                else
                {
                    IsSolo = false;
                }

            }

            if (IsSolo)
            {

                OnTouched();
            }
        }
    }

    public void OnTouched()
    {
        if (m_Touched)
            return;

        if (m_NetT)
        {
            m_NetT.OnUnlock();
        }

        DoUnlock();
    }

    public void DoUnlock()
    {
        // There is no touched check here, so a direct repeat call sends the id again; Stopper
        // ignores ids it has already removed.
        m_Touched = true;

        // m_Receiver must be assigned, because it is used without a null check.
        m_Receiver.KeyTouched(m_nKeyId);

        if (m_EffectNormal)
            m_EffectNormal.SetActive(false);
        if (m_EffectEnd)
            m_EffectEnd.SetActive(true);
    }
}
