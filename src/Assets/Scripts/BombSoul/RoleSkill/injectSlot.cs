/*
 * On click, clears InjectSoulPanel's property checks, stores this slot's m_propertyID there and
 * swaps its own checker sprite.
 */
using UnityEngine;

public class injectSlot : MonoBehaviour {
	
	public UILabel m_Label;
	public int     m_propertyID;
	public UISprite m_checker;
	void OnClick()
	{
		InjectSoulPanel.Instance.DisablePropertyCheck();
		InjectSoulPanel.Instance.m_propertyID = m_propertyID;
		m_checker.spriteName = "mpRoomTitle_s";
	}
}
