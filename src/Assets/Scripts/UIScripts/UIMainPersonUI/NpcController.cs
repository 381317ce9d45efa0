using System.Collections.Generic;
using UnityEngine;

// An NPC placed in a town scene; npcID is its row in npcconfig (NpcDatabase).
// PublicZoneController finds it by m_npcconfig.uid, the hero's auto-path walks to it, and a touch on it
// (NetMsgHandler) or the task tracker's arrival opens the NPC dialog through OnClick.
public class NpcController : MonoBehaviour
{
    public int npcID;

    public NpcBase m_npcconfig;

    void Awake()
    {
        if (m_npcconfig == null)
        {
            m_npcconfig = GameConfig.Instance.NpcDB.FindNpcByID(npcID);
        }
    }

    /// <summary>
    /// One of the NPC's lines from npcdialogconfig, picked at random.
    /// </summary>
    public string GetRandomDialog()
    {
        List<string> lines;
        if (m_npcconfig == null || !GameConfig.Instance.NpcDialog.m_npcDialog.TryGetValue(m_npcconfig.uid, out lines) || lines.Count == 0)
        {
            return string.Empty;
        }
        return lines[Random.Range(0, lines.Count)];
    }

    public void OnClick()
    {
        GameUIDialog.DoDialog(this);
    }
}
