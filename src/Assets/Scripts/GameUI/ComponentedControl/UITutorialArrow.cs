using UnityEngine;

public class UITutorialArrow : MonoBehaviour {
	//背景花边闪动
	
	
	private 	UISprite	m_sprite		= null;
	private 	int			m_count			= 0;
	private 	bool		m_is			= false;
	
	
	// Use this for initialization
	void Start () {
		if(m_sprite == null)
		{
			m_sprite = this.GetComponent(typeof(UISprite)) as UISprite;
		}
	}
	
	// Update is called once per frame
	void Update () {
		m_count++;
		if(m_count % 30 == 0)
		{
			if(m_is)
			{
				m_sprite.spriteName = "tutorialArrow";
			}
			else
			{
				m_sprite.spriteName = "tutorialArrow_s";
			}
			m_is = !m_is;
		}
	}
}
