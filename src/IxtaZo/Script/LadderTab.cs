/*
 * Binds one ladder tab checkbox to a style: its label is the config string named after the style,
 * and checking the box switches GameUILadder to that style.
 */
using UnityEngine;
using Global;

public class LadderTab : MonoBehaviour {

	private UICheckbox m_chk;
	public UILabel m_lblName;
    public LADDER_STYLE m_style;

	// Use this for initialization
	void Start () 
	{
		m_chk = this.GetComponent(typeof(UICheckbox)) as UICheckbox;
		m_chk.eventReceiver = this.gameObject;
		m_chk.functionName = "LadderTabSelect";
        m_lblName.text = GameConfig.GetString(m_style.ToString());
        if (m_style == LADDER_STYLE.LADDER_MAX)
        {
            m_chk.enabled = false;
            return;
        }
    }
	
	public void LadderTabSelect(bool bSelect)
	{
		// The checkbox also reports unchecking, and only checking selects the tab.
		if(bSelect)
		{	
			GameUILadder.Instance.SelectTab(m_style);
        }
	}
}
