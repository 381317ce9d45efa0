/*
 * Redraws the guild copy room list. It destroys every existing child, adds one template copy per
 * entry in UIGuildCopy.m_Rooms, fills its labels from the map config and registers its check
 * sprite, then hides all checks and asks the table to lay out again.
 */
using UnityEngine;

public class UIGuildRoomGrid : MonoBehaviour
{
    public GameObject m_template;

    public void RefreshGrid()
    {
        foreach (Transform t in transform)
        {
            if (t != null)
                Destroy(t.gameObject);
        }

        if (m_template != null)
        {
            // The check list is rebuilt in the same order as the rooms, but only when a template
            // is set.
            UIGuildCopy.Instance.m_GuildCopy_check.Clear();
            for (int i = 0; i < UIGuildCopy.Instance.m_Rooms.Count; ++i)
            {
                GuildRoomShowInfo rsi = UIGuildCopy.Instance.m_Rooms[i];

                GameObject buttonObj = NGUITools.AddChild(this.gameObject, m_template);
                // Names count up from 100: with template "Room", the slots are "Room100",
                // "Room101" and so on.
                buttonObj.name = m_template.name + (100 + i).ToString();

                UIGuildRoomSlot button = buttonObj.GetComponent<UIGuildRoomSlot>();

                if (button != null)
                {
                    UIGuildCopy.Instance.m_GuildCopy_check.Add(button.m_Check);
                }


                if (button)
                {
                    // A missing config only logs and leaves the template's labels. The leader name
                    // and room id are still set, so the slot can still be selected.
                    GuildMapSet gms = GameConfig.Instance.GuildMapConfigInstance.GetSetByMapID(rsi.m_MapId);
                    if (gms == null)
                    {
                        print("no guild map set " + rsi.m_MapId);
                    }
                    else
                    {
                        button.m_RoomName.text = gms.m_Name;
                        button.m_RoomHard.text = GameConfig.GetString(string.Format("DIFFNAME{0}", gms.m_Hard));
                        // Shows members against capacity; 3 members in a map with m_MaxNum 5 reads
                        // "3/5".
                        button.m_Number.text = string.Format("{0}/{1}", rsi.m_Num, gms.m_MaxNum);
                        button.m_Level.text = gms.m_MinLevel.ToString();
                    }

                    button.m_LeaderName.text = rsi.m_Leader;
                    button.m_RoomId = rsi.m_ID;
                }
            }
        }
        // No slot is highlighted after a redraw. m_SelectRoomId is left unchanged here.
        UIGuildCopy.Instance.DisableUIguildcopySlot();
        GetComponent<UITable>().repositionNow = true;
    }

}
