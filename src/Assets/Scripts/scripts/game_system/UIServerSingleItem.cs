/*
 * Shows one recommended-server entry. Each instance registers itself in a shared static dictionary
 * under its index when it wakes, and RefreshAll walks that dictionary so every entry re-reads its
 * server from ServerManager. When no server exists for the index, the entry blanks its name and
 * hides its status sprite. A click passes the held server to the server selector.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIServerSingleItem : MonoBehaviour {
    public int nIndex;
    public UILabel m_serverName;
    public UISprite m_imgServerStatus;
    private ServerItem m_serverItem;

    public static Dictionary<int, UIServerSingleItem> ms_slots = new Dictionary<int, UIServerSingleItem>();

    public static void RefreshAll()
    {
        foreach (KeyValuePair<int, UIServerSingleItem> kp in ms_slots)
        {
            kp.Value.Refresh();
        }
    }

    void Awake()
    {
        // A second instance with the same index replaces the first in the registry.
        ms_slots[nIndex] = this;
        Clean();
    }

    void OnDestroy()
    {
        // Clear empties the whole shared registry, so destroying any one entry removes every entry
        // from RefreshAll.
        ms_slots.Clear();
    }


    public void Refresh()
    {
        m_serverItem = ServerManager.Instance.GetRecommendItemByIndex(nIndex);
        // A null result means no server for this index, so the entry is blanked.
        if (m_serverItem == null)
        {
            Clean();
            return;
        }
        m_serverName.text = m_serverItem.strServerName;
        m_imgServerStatus.enabled = true;
        if (m_serverItem.isNew)
        {
            m_imgServerStatus.spriteName = "server_state_new";
        }
        else
        {
            m_imgServerStatus.spriteName = "server_state";
        }
        // Resizes the sprite to the chosen sprite's own size, because the new and plain status
        // sprites are swapped in the same widget.
        m_imgServerStatus.MakePixelPerfect();

    }

    public void RefreshStatus()
    {
        if (m_serverItem == null)
        {
            return;
        }
    }

    public void Clean()
    {
        m_serverName.text = string.Empty;
        m_imgServerStatus.enabled = false;
    }

    public void OnClick()
    {
        // Nothing happens until Refresh has found a server for this index.
        if (m_serverItem == null)
        {
            return;
        }
        GameUIServerSelector.Instance.SelectServer(m_serverItem);
    }
}
