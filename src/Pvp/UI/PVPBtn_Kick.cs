/*
 * Forwards a kick click, with this button's slot index, to the in-room panel.
 */
using UnityEngine;

public class PVPBtn_Kick : MonoBehaviour {

    public int nIndex;

    public void OnClick()
    {
		GameUIPVPInRoom.Instance.OnBtnKick(nIndex);
    }
}
