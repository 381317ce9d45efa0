/*
 * Friend slot button that invites the named player to the team, then hides the friend panel.
 */
using UnityEngine;

public class ButtonTeamSystemFriendSlot : MonoBehaviour
{
    public UILabel lbl_name;

    void OnClick()
    {
        // A name containing ']' loses its first eight characters before use, and an empty name
        // sends no invite.
        if (lbl_name.text.Contains("]"))
            lbl_name.text = lbl_name.text.Substring(8);

        if (!lbl_name.text.Equals(string.Empty))
            GameUITeamGame.Instance.InvitePlayer(lbl_name.text);

        GameUITeamSystem_Team.Instance.m_FriendPanel.SetActive(false);
    }

}
