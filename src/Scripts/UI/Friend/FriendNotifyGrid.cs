/*
 * Keeps a pool of friend-notification item slots under a UIGrid, built from a template and named
 * by index. Each enable refreshes the pool to the hero's friend notification count when the friend
 * UI exists. SetClean calls Clean on every pooled slot.
 */
using System.Collections.Generic;
using UnityEngine;

///<summary>
/// Friend Notify Grid
///</summary>

public class FriendNotifyGrid : MonoBehaviour
{
    public GameObject m_template = null;

    private Dictionary<string, UIFriendNotifItemSlot> m_slots;
    private UIGrid m_grid;

    void Awake()
    {
        m_slots = new Dictionary<string, UIFriendNotifItemSlot>();
        m_grid = GetComponent(typeof(UIGrid)) as UIGrid;
    }

    public void SetClean()
    {
        foreach (var item in m_slots)
        {
            item.Value.Clean();
        }
    }

    public void OnEnable()
    {
        if (GameUIFriend.Instance != null)
        {
            RefreshSlots(Hero.MyHero.GetFriendNtfCount());
        }
    }

    /// <summary>
    /// Names are the template name plus index + 1000, so index 0 becomes name1000. Slots beyond
    /// targetCount are hidden rather than destroyed, and each slot learns its index once, at
    /// creation. Refresh runs on every visited slot, and then the grid is told to reposition.
    /// </summary>
    public void RefreshSlots(int targetCount)
    {
        if (m_template != null)
        {
            int count = Mathf.Max(targetCount, transform.childCount);
            string childName = string.Empty;
            UIFriendNotifItemSlot slot;

            for (int i = 0; i < count; ++i)
            {
                childName = m_template.name + (i + 1000).ToString();

                if (m_slots.ContainsKey(childName))
                {
                    slot = m_slots[childName];
                }
                else
                {
                    GameObject go = NGUITools.AddChild(gameObject, m_template) as GameObject;
                    go.name = childName;
                    slot = go.GetComponent(typeof(UIFriendNotifItemSlot)) as UIFriendNotifItemSlot;
                    slot.m_nIndex = i;
                    m_slots[childName] = slot;
                }

                slot.gameObject.SetActive((i < targetCount));
                slot.Refresh();
            }
        }
        m_grid.repositionNow = true;
    }
}
