/*
 * List slot for a kite skill. On click it marks itself checked, then opens KiteSkillUpgradeSys's
 * detail view for the matching kite skill with this id and fills KiteSkillDetailIcon.
 */
using UnityEngine;

public class KiteSkillupgradeSlot : MonoBehaviour {
	
	public UILabel m_Num; 
	
	public UISprite m_Icon;
	public UISprite m_Quality;
	public UISprite m_Check;
	
	public UILabel m_Equip;
	
	public int m_UID { get; set; }
    private void OnClick()
    {
        KiteSysControl.Instance.DisableCheck();
        m_Check.enabled = true;
        SpriteSetSkill ssk = new SpriteSetSkill();
        // The detail opens only when some kite skill's m_ID equals m_UID; otherwise only the check
        // mark changes.
        foreach (int uid in KiteDatas.KiteSkills.Keys)
        {
            ssk = KiteDatas.KiteSkills[uid];

            if (ssk != null && this.m_UID == ssk.m_ID)
            {
                KiteSkillUpgradeSys.Instance.m_Detail.SetActive(true);
                KiteSkillUpgradeSys.Instance.m_Normal.SetActive(false);
                KiteSkillUpgradeSys.Instance.m_UID = m_UID;
                KiteSkillDetailIcon.Instance.SetData(ssk.m_ID);
            }

        }
 
        
    }
	
}
