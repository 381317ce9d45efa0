/*
 * Any click shows an OK box with the UI_NOFUNCTION text and no callback.
 */
using UnityEngine;

public class ButtonAuction_Mask : MonoBehaviour
{
	void OnClick()
	{
		GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"), null);
	}
}
