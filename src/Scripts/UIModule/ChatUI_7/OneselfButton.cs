/*
 * On click, passes a non-empty name label to the chat box with setOneself and then calls Select_7.
 */
using UnityEngine;

public class OneselfButton : MonoBehaviour {

	public UILabel SelfName;

	void OnClick() 
	{
		if(SelfName != null  && ! SelfName.text.Equals(string.Empty))
		{
			GameUIHUDChatBox.Instance.setOneself(SelfName.text);
			GameUIHUDChatBox.Instance.Select_7();
		}
	}

}
