/*
 * Clicking this object shows the UI_NOFUNCTION message in an OK box.
 */
using UnityEngine;
using Protocol;

public class Temp_Survival_MsgBox : MonoBehaviour
{
    void OnClick()
    {
        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"),null);
    }
}
