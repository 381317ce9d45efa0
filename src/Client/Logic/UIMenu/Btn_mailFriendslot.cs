/*
 * Clicking a friend row copies its name into the mail recipient field and hides the friend list.
 */
using UnityEngine;

public class Btn_mailFriendslot : MonoBehaviour {
	public UILabel lbl_name;
	void OnClick()
	{
		if(lbl_name.text.Contains("]"))
		{
			lbl_name.text = lbl_name.text.Substring(8);
		}
		UIMailPanelControl.Instance.m_sendName.text = lbl_name.text;
		UIMailPanelControl.Instance.friendPanel.SetActive(false);
	}
}
