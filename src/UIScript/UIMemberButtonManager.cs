/*
 * Member tab button that reports its type to the manager on click. SetShow(true) picks the first
 * sprite name and SetShow(false) picks the second.
 */
using UnityEngine;

public class Btn_Member : MonoBehaviour {
	
	public MEMBER_TYPE mType;
	public UISprite sprite;

	public string [] spriteNames = new string[]{"tabBox","tabBox_s"};

	void OnClick()
    {
		UIMemberButtonManager.Instance.SetShowButton(mType);
    }
	
	public void SetShow(bool b)
	{
		sprite.spriteName = b ? spriteNames[0]:spriteNames[1];
	}
}
