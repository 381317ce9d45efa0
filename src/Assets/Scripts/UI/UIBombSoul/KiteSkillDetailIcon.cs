/*
 * Fills the kite skill detail view for one skill id. The text combines cast cost, explanation,
 * next-level text and upgrade cost from KiteSkillConfig and the skill tables, and the icon comes
 * from a fixed atlas. It also sets the lock state on KiteSkillUpgradeSys's buttons and labels, so
 * that panel's Instance must already be set.
 */
using UnityEngine;

public class KiteSkillDetailIcon : MonoBehaviour {
	public static KiteSkillDetailIcon mInstance = null;
	public UILabel m_Num;
	public UISprite m_Icon;
	public UISprite m_Quality;
	public UILabel m_ItemName;
	public UILabel m_Explain;
	
	public static KiteSkillDetailIcon Instance
	{
		get
		{
			return KiteSkillDetailIcon.mInstance;
		}
	}

	void Awake()
	{
		KiteSkillDetailIcon.mInstance = this;
	}
	
	public int m_UID { get; set; }
    public void SetData(int uid)
	{
        m_UID = uid;
        m_ItemName.text = KiteSkillConfig.GetSkillDataByID(uid).m_SkillName;
        // The cast-cost template is filled with the skill database's cost value and the
        // upgrade-cost template with the skill's m_nExp. Every part except the last ends with a
        // newline.
        m_Explain.text = string.Format(KiteSkillConfig.GetSkillDataByID(uid).m_CastCost, GameConfig.Instance.SkillDB.GetSkillByID(uid).m_CostValue) + "\n";
        m_Explain.text += KiteSkillConfig.GetSkillDataByID(uid).m_SkillExplain + "\n";
        Debug.Log(m_Explain.text);
        m_Explain.text += KiteSkillConfig.GetSkillDataByID(uid).m_NextLV + "\n";
        m_Explain.text += string.Format(KiteSkillConfig.GetSkillDataByID(uid).m_UpgradeCost, KiteDatas.KiteSkills[uid].m_nExp);
        m_Icon.atlas = GameConfig.Instance.IconSet.m_AtlasData[23];
        m_Icon.spriteName = KiteSkillConfig.GetSkillDataByID(uid).m_IconID.ToString();
        m_Icon.MakePixelPerfect();

        // If the skill's unlock level is above the kite level, the unlock level is shown, both
        // button colliders are disabled so they take no clicks, and labels and sprites turn grey.
        // Otherwise the colliders are re-enabled and the colours restored to white.
        if (KiteDatas.KiteSkills[uid].m_nUnLockLV > KiteDatas.m_KiteLV)
        {
            KiteSkillUpgradeSys.Instance.m_Locklabel.text = string.Format(GameConfig.GetString("KITE_UNLOCKSKILL"), KiteDatas.KiteSkills[uid].m_nUnLockLV);
            KiteSkillUpgradeSys.Instance.m_Locklabel.enabled = true;
            KiteSkillUpgradeSys.Instance.m_Locksprite.enabled = true;
            KiteSkillUpgradeSys.Instance.m_Btns1.enabled = false;
            KiteSkillUpgradeSys.Instance.m_Btns2.enabled = false;
            KiteSkillUpgradeSys.Instance.m_lbl_1.color = Color.grey;
            KiteSkillUpgradeSys.Instance.m_lbl_2.color = Color.grey;
            KiteSkillUpgradeSys.Instance.m_sprite1.color = Color.grey;
            KiteSkillUpgradeSys.Instance.m_sprite2.color = Color.grey;
        }
        else
        {
            KiteSkillUpgradeSys.Instance.m_Locklabel.enabled = false;
            KiteSkillUpgradeSys.Instance.m_Locksprite.enabled = false;
            KiteSkillUpgradeSys.Instance.m_Btns1.enabled = true;
            KiteSkillUpgradeSys.Instance.m_Btns2.enabled = true;
            KiteSkillUpgradeSys.Instance.m_lbl_1.color = Color.white;
            KiteSkillUpgradeSys.Instance.m_lbl_2.color = Color.white;
            KiteSkillUpgradeSys.Instance.m_sprite1.color = Color.white;
            KiteSkillUpgradeSys.Instance.m_sprite2.color = Color.white;
        }
	}
}
