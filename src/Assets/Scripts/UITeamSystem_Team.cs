/*
 * Button script for the team panel. Its style selects dismiss, invite, closing the friend list, or
 * one of four slot buttons or four head buttons on GameUITeamSystem_Team.Instance.
 */
using UnityEngine;

public class ButtonTeamSystem_Team : MonoBehaviour
{
    public enum STYLE
    {
        Dismiss,
        Button0,
        Button1,
        Button2,
        Button3,
        CloseFriendList,
        Invite,
        Head0,
        Head1,
        Head2,
        Head3
    }

    public STYLE style;

    public void OnClick() 
    {
        switch (style)
        {
            case STYLE.Dismiss:
                GameUITeamSystem_Team.Instance.ButtonDismiss();
                break;
            case STYLE.Button0:
            case STYLE.Button1:
            case STYLE.Button2:
            case STYLE.Button3:
                // Button0 to Button3 pass their offset from Button0, 0 to 3, so the four styles
                // must stay consecutive in the enum.
                GameUITeamSystem_Team.Instance.Button((int)style - (int)STYLE.Button0);
                break;
            case STYLE.CloseFriendList:
                GameUITeamSystem_Team.Instance.m_FriendPanel.SetActive(false);
                break;
            case STYLE.Invite:
                GameUITeamSystem_Team.Instance.ButtonInvite();
                break;
            case STYLE.Head0:
            case STYLE.Head1:
            case STYLE.Head2:
            case STYLE.Head3:
                // Head0 to Head3 pass 0 to 3 the same way, so this group must also stay
                // consecutive.
                GameUITeamSystem_Team.Instance.ButtonHead((int)style - (int)STYLE.Head0);
                break;
        }
    }
}
