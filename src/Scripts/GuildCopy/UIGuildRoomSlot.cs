/*
 * Room entry in the guild copy list. Clicking it clears every check mark, shows its own and
 * selects its room.
 */
using UnityEngine;

public class UIGuildRoomSlot : MonoBehaviour 
{
    public UILabel m_RoomName;
    public UILabel m_RoomHard;
    public UILabel m_LeaderName;
    public UILabel m_Number;
    public UILabel m_Level;
    public UISprite m_Check;

    /// <summary>
    /// Set from the room's m_ID by UIGuildRoomGrid. OnBtnJoin looks it up again in m_Rooms.
    /// </summary>
    public int m_RoomId { get; set; }

    void OnClick()
    {
        UIGuildCopy.Instance.DisableUIguildcopySlot();

        m_Check.enabled = true;

        UIGuildCopy.Instance.m_SelectRoomId = m_RoomId;

    }
}
