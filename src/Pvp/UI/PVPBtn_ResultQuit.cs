/*
 * Handles the result screen's quit and again buttons. Quit asks for confirmation before returning
 * to the room, and again forwards to the result panel only if one exists.
 */
using UnityEngine;

public class PVPBtn_ResultQuit : MonoBehaviour {

    public enum E_BUTTON_TYPE
    {
        QUIT,
        AGAIN,
    }
    public E_BUTTON_TYPE m_ButtonType;
 
    void OnClick()
    {
        switch (m_ButtonType)
        {
            case E_BUTTON_TYPE.QUIT:
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("UI_BOX_PVPRESULT_BACK"), new GameUIMessageBox.MsgBoxResultHandler(ConfrimCloseTicket), false);
                break;
            case E_BUTTON_TYPE.AGAIN:
                if (GameUIPVPResult.Instance != null)
                {
                    GameUIPVPResult.Instance.OnBtnPlayAgain();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only a yes answer returns to the room; either answer returns true.
    /// </summary>
    bool ConfrimCloseTicket(bool bYes)
    {
        if(bYes)
        {
            Game.Instance.ConfirmRoomReturn(true);
        }
        return true;
    }
}
