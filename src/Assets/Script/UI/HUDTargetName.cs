/*
 * Shows the hero's current attack target name in a panel and hides the panel while the name is
 * empty. It redraws whenever the hero reports a TARGETNAME change.
 */
using UnityEngine;

public class HUDTargetName : MonoBehaviour 
{
	public GameObject panel;
	public UILabel m_monsterName;
	
	private void OnHeroAttrChanged(Hero.E_ATTR_DATA type)
    {
        switch (type)
        {
            case Hero.E_ATTR_DATA.TARGETNAME:
                Refresh();
                break;
        }
    }
	// Use this for initialization
	void Start () 
	{
		Hero.MyHero.onAttrDataChanged += OnHeroAttrChanged;
		Refresh();
	}
	
	
	
	private void Refresh()
	{
		if(Hero.MyHero.AttackTargetName == string.Empty)
		{
			m_monsterName.text = Hero.MyHero.AttackTargetName;
			panel.SetActive(false);
		}
		else
		{
			m_monsterName.text = Hero.MyHero.AttackTargetName;
			panel.SetActive(true);
		}	
	}
	private void OnDestroy()
    {
        Hero.MyHero.onAttrDataChanged -= OnHeroAttrChanged;
		// Besides removing the handler, clears the hero's target name as this HUD is destroyed.
		Hero.MyHero.AttackTargetName = string.Empty;
    }
}
