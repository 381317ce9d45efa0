/*
 * Asks for confirmation on click and exits the app only when the player answers yes; the handler
 * returns true either way.
 */
using UnityEngine;

public class DownloadCancelButton : MonoBehaviour
{
    void OnClick()
    {
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("UPDATE_DOWNLOAD_CANCEL"), HandleOK, false);
    }

    bool HandleOK(bool bYes)
    {
        if (bYes)
        {
            Game.Instance.GameAppExit();
        }
        return true;
    }
}
