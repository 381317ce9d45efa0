/*
 * Clicking shows an OK message box with the UI_NOFUNCTION config string.
 */
using UnityEngine;

public class BTN_WASH_DANGZHU : MonoBehaviour {

    void OnClick()
    {
        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"), null);
    }
}
