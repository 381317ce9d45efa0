/*
 * Shows one server entry of the server selector: its name, a selection highlight, and a status
 * icon chosen by whether the server is new. Slots register in a static table by nIndex so the
 * static helpers can reach every slot. ClearSelectedStatus removes every highlight and
 * RefreshServerStatus redraws every status icon. A click on a filled slot clears the other
 * highlights, highlights this slot and hands its server to the selector.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.Item;

public class UIServerItemSlot : MonoBehaviour
{
    public int nIndex;
    public UILabel m_serverName;
    public UISprite m_imgSelect;
    public UISprite m_imgServerStatus;

    private ServerItem m_serverItem;

    public static Dictionary<int, UIServerItemSlot> ms_slots = new Dictionary<int, UIServerItemSlot>();

    public static void ClearSelectedStatus()
    {
        foreach (KeyValuePair<int, UIServerItemSlot> kvp in ms_slots)
        {
            kvp.Value.SetSelected(false);
        }
    }

    public static void RefreshServerStatus()
    {
        foreach (KeyValuePair<int, UIServerItemSlot> kvp in ms_slots)
        {
            kvp.Value.RefreshStatus();
        }
    }
    void Start()
    {
        ms_slots[nIndex] = this;
    }
    void OnDestroy()
    {
        ms_slots.Clear();
    }
    private void SetSelected(bool bPress)
    {
        m_imgSelect.enabled = bPress;
    }

    public void Refresh()
    {
        // A null item means there is no server at this position, and the slot is blanked.
        m_serverItem = GameUIServerSelector.Instance.GetItemByIndex(nIndex);
        if (m_serverItem == null)
        {
            Clean();
        }
        else
        {
            SetSelected(false);
            m_serverName.text = m_serverItem.strServerName;
            RefreshStatus();
        }
    }
    public void RefreshStatus()
    {
        // A slot with no item keeps its status icon hidden, since nothing is redrawn without one.
        if (m_serverItem != null)
        {
            m_imgServerStatus.enabled = true;

            if (m_serverItem.isNew)
            {
                m_imgServerStatus.spriteName = "server_state_new";
            }
            else
            {
                m_imgServerStatus.spriteName = "server_state";
            }
            m_imgServerStatus.MakePixelPerfect();
        }
    }

    public void Clean()
    {
        m_serverName.text = string.Empty;
        m_imgServerStatus.enabled = false;
        SetSelected(false);
    }

    public void OnClick()
    {
        if (m_serverItem == null) return;

        ClearSelectedStatus();
        SetSelected(true);

        GameUIServerSelector.Instance.SelectServer(m_serverItem);
    }
}
