/*
 * Highlights a map area while the pointer hovers over it or presses it, but only while its icon
 * sprite is enabled. Starting or re-enabling the area clears the highlight.
 */
using UnityEngine;

public class UIMapArea : MonoBehaviour
{
	public int MapID;
	public UISprite           m_highLight;
	public UISprite 		  m_mapIcon;
	
	public Vector3 hover = new Vector3(1.1f,1.1f,1.1f);
	public Vector3 pressed = new Vector3(1.05f,1.05f,1.05f);

	// Use this for initialization
	void Start ()
	{
		Refresh();
	}
	void OnEnable()
	{
		Refresh();
	}
	public void Refresh()
    {
		m_highLight.enabled = false;
	}
	
	void OnClick()
	{
		if(m_mapIcon.enabled){
		}
	}
	void OnPress( bool  isPressed)
    {
		if (m_mapIcon.enabled)
		{
			m_highLight.enabled = isPressed;
		}
	}
	void OnHover( bool isOver)
    {
		if (m_mapIcon.enabled)
        {
			m_highLight.enabled = isOver;
		}
	}
}
