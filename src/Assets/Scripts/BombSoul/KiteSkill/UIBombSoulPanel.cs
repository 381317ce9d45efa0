/*
 * Acts as the root of the soul screen, with one tab panel per BombSoul_state. SetShow toggles
 * UIRoot, and opening it always resets to the kite skill tab. SetStatus first hides every tab,
 * then shows and refreshes only the requested one. The gold labels follow the hero's GOLD and
 * VIPGOLD changes through an event subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;

public class UIBombSoulPanel : MonoBehaviour {
    public static UIBombSoulPanel mInstance;
    public GameObject UIRoot;
	public GameObject m_KiteSkillPanel;
	public GameObject m_RoleSkillPanel;
	public GameObject m_InjectSoulPanel;
	public GameObject m_BombSoulPanel;
	public GameObject m_EnchantingPanel;
	public GameObject m_UpgradePanel;
	/// <summary>
	/// Other views switch NoHIT on while an effect plays and off again once their delayed request
	/// is sent.
	/// </summary>
	public GameObject NoHIT;
	public UILabel    m_Gold;
	public UILabel    m_VipGold;
	
	public static UIBombSoulPanel Instance {
		get {return mInstance;}
	}
	public enum BombSoul_state{
		KITESKILL,
		ROLESKILL,
		INJECTSOUL,
		BOMBSOUL,
        ENCHANTING,
        ADVANCE
	};
	void Awake () {
        mInstance = this;
    }
	void Start () {
		// The screen starts hidden until SetShow(true) is called.
		UIRoot.SetActive(false);
		Hero.MyHero.onAttrDataChanged += HandleGOLDSChanged;
        NoHIT.SetActive(false);
    }
	void OnDestroy() {
		Hero.MyHero.onAttrDataChanged -= HandleGOLDSChanged;
	}
	private void HandleGOLDSChanged(Hero.E_ATTR_DATA type)
	{
		// Other attribute changes are ignored, so the labels are only rewritten for the two
		// currency types.
		if (type==Hero.E_ATTR_DATA.GOLD || type==Hero.E_ATTR_DATA.VIPGOLD)
		{
			RefreshCoins();
		}
	}
	public void RefreshCoins()
	{
		m_Gold.text     = Hero.MyHero.Gold.ToString();
		m_VipGold.text  = Hero.MyHero.VipGold.ToString();
	}
    public void SetShow(bool bValue){
        if(UIRoot == null)
        {
            Debug.Log("UIRoot == null");
            return;
        }
        
        
        if (UIRoot.activeSelf != bValue)
        {
            UIRoot.SetActive(bValue);
        }
		// Opening always lands on KITESKILL, so the previous tab is not remembered.
		if (bValue) 
		{
			SetStatus(BombSoul_state.KITESKILL);
		}

	} 
    
	/// <summary>
	/// ROLESKILL and BOMBSOUL are hidden through their views' SetShow calls rather than through a
	/// GameObject field.
	/// </summary>
	private void DisablePanel(){
		m_KiteSkillPanel.SetActive(false);
        GameUISoulSkill.Instance.SetShow(false);
		m_InjectSoulPanel.SetActive(false);
        GameUIBaohunSkill.Instance.SetShow(false);
        m_EnchantingPanel.SetActive(false);
        m_UpgradePanel.SetActive(false);
	}
    public void SetStatus(BombSoul_state type){
		// Hiding everything first leaves at most one tab visible after the switch.
		DisablePanel();
		switch(type){
			case BombSoul_state.KITESKILL:
				m_KiteSkillPanel.SetActive(true);
				break;
			case BombSoul_state.ROLESKILL:
                GameUISoulSkill.Instance.SetShow(true);
				break;
			case BombSoul_state.INJECTSOUL:
				m_InjectSoulPanel.SetActive(true);
				// The panel is activated before its refresh call, so that refresh runs on an
				// active object.
				InjectSoulPanel.Instance.RefreshDate();
				break;
			case BombSoul_state.BOMBSOUL:
                GameUIBaohunSkill.Instance.SetShow(true);
				break;
            case BombSoul_state.ENCHANTING:
                m_EnchantingPanel.SetActive(true);
                UIBombSoul_Enchanting.Instance.RefreshData();
                break;
            case BombSoul_state.ADVANCE:
                m_UpgradePanel.SetActive(true);
                UIBombSoul_Advance.Instance.RefreshData();
                break;
		}
	}
}
