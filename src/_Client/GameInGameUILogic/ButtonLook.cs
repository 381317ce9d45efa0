/*
 * Sends a click on a role-look panel button to the GameUILook singleton according to the button's
 * inspector-set type: Close hides the panel, Friend and Sociaty call its handlers, and the other
 * types do nothing.
 */
using UnityEngine;

public class ButtonLook : MonoBehaviour {

    public enum ButtonType
    {
        Close = 0,
        Friend,
        Team,
        Oneself,
        Sociaty,
        Mask,
    }
    public ButtonType show;

    public void OnClick()
    {
        switch (show)
        {
            case ButtonType.Close:
                // The type argument only takes effect when the panel is being shown.
                GameUILook.Instance.SetShow(false, MPETypes.ROLE_LOOK);
                break;
            case ButtonType.Friend:
				GameUILook.Instance.OnBtnFriend();
                break;
			case ButtonType.Team:
                break;
            case ButtonType.Oneself:
                break;
            case ButtonType.Sociaty:
                GameUILook.Instance.OnBtnSociaty();
                break;
            case ButtonType.Mask:
                break;
            default:
                break;
        }
    }
}
