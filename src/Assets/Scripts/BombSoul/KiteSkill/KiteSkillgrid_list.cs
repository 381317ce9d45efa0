/*
 * Keeps one child per entry in KiteDatas.KiteSkills and fills each child's KiteSkillupgradeSlot
 * with that skill's icon, level text, tint and equipped marker. While filling, it rebuilds
 * KiteSysControl.Instance.KiteSkillcheck from each slot's m_Check and then calls DisableCheck.
 * Afterwards it passes the first child's m_UID to KiteSkillUpgradeSys when that UID is positive.
 * Instance is only set in Awake, so callers need Awake to have run first.
 */
using UnityEngine;

public class KiteskillGrid_list : MonoBehaviour {
	
	public static KiteskillGrid_list mInstance;
	public GameObject m_template;
	public static KiteskillGrid_list Instance{
		get{return mInstance;}
	}
	void Awake(){mInstance = this;}
	public void RefreshGrid(){
		int        num = 0;
		int        count  = KiteDatas.KiteSkills.Count;
        // The check list is emptied here and refilled below, so it holds only the check sprites of
        // the slots filled in this pass.
        KiteSysControl.Instance.KiteSkillcheck.Clear();
		
		int        childCount      = transform.childCount;
		if (count > childCount){
			num = count - childCount;
			if (num > 0){
                for (int j = 0; j < num; j++)
                {
                    NGUITools.AddChild(gameObject, m_template);
				}
			}
		}else if (childCount > count){
			num  = childCount - count;
			if (num > 0){
				for (int j = 0; j < num; j++){
					// DestroyImmediate takes the child off at once, so each pass reaches a
					// different GetChild(0); a deferred Destroy would keep returning the same
					// child.
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
		}
		int  temp_num = 0;
		if (m_template != null){
            KiteSkillupgradeSlot uiSkillSlot = null;
            SpriteSetSkill       uData       = new SpriteSetSkill();
            foreach( int key in KiteDatas.KiteSkills.Keys)
            {
                uData = KiteDatas.KiteSkills[key];
                if (uData != null)
                {
                    // temp_num advances only for non-null entries. With 3 skills and one null
                    // entry there are 3 children but only 2 are filled, and the last one keeps its
                    // old contents.
                    GameObject go = transform.GetChild(temp_num).gameObject;
                    // Adding 1000 gives slots 0 to 8999 a four-digit suffix, so slot 5 becomes the
                    // template name plus "1005".
                    go.name = m_template.name + (1000+uData.m_slot).ToString();
					temp_num ++;
                    
                    uiSkillSlot = go.GetComponent<KiteSkillupgradeSlot>();
					uiSkillSlot.m_UID         = uData.m_ID;
					uiSkillSlot.m_Icon.atlas = GameConfig.Instance.IconSet.m_AtlasData[ (int)AtlasID.KiteSkill] ;
					uiSkillSlot.m_Icon.spriteName     = KiteSkillConfig.GetSkillDataByID(uData.m_ID).m_IconID;
					uiSkillSlot.m_Icon.MakePixelPerfect();
                    uiSkillSlot.m_Num.text    = uData.m_nLevel + "/" + uData.m_nMaxLevel;
					if (uData.m_nLevel == 0)  {
						uiSkillSlot.m_Icon.color  = Color.grey; 
					}else {
						uiSkillSlot.m_Icon.color  = Color.white;
					}
					if (uData.m_ID == KiteDatas.m_KiteNowSkill) {
					    uiSkillSlot.m_Equip.enabled = true;
					}else{
						uiSkillSlot.m_Equip.enabled = false;
					}                  
                    KiteSysControl.Instance.KiteSkillcheck.Add(uiSkillSlot.m_Check);
                }
			}
		}
        KiteSysControl.Instance.DisableCheck();
        if (transform.childCount > 0) {
			// The first child becomes the default selection for the upgrade view, but only if it
			// carries a positive UID.
			int temp_over = transform.GetChild(0).GetComponent<KiteSkillupgradeSlot>().m_UID;
			if (temp_over > 0) {
                KiteSkillUpgradeSys.Instance.m_UID = temp_over;
			}
		}
		GetComponent<UITable>().repositionNow = true;
	}
}
