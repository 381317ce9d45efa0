/*
 * Shows or hides a UI button based on feature-unlock data. In Awake every button except ul_pvp
 * subscribes refreshPanel to UnLock_Datas.onUnlockDataChanged; ul_pvp is forced active and does
 * not subscribe. refreshPanel passes the object, the optional grid and the numeric id to
 * UnLock_Datas.RefreshPanel. It then applies extra version checks to the enchanting, soul-upgrade
 * and god-bless enhance buttons.
 */
using UnityEngine;

public class UIUnLockBtn : MonoBehaviour {
    /// <summary>
    /// Values are cast to int for RefreshPanel, so they are positional: none is 0, ul_character is
    /// 1, and so on. Inserting or reordering entries changes the ids that are sent.
    /// </summary>
    public enum UnLockID
    {
        none=0,
        ul_character,
        ul_backpage,
        ul_mission,
        ul_mail,
        ul_vip,
        ul_active,
        ul_npc,
        ul_skill,
        ul_fuli,
        ul_talent,
        ul_gaqia,
        ul_everydayactive,
        ul_offline,
        ul_bomesoul,
        ul_soul,
        ul_kite,
        ul_team,
        ul_social,
        ul_fixpanel,
        ui_fixfix,
        ul_storehouse,
        ul_fixcombine,
        ul_fixdispart,
        ul_fixQupgrade,
        ul_fixLupgrade,
        ul_enhancepanel,
        ul_enhance,
        ul_identify,
        ul_soulskill,
        ul_auction,
        ul_insetstonepanel,
        ul_guild,
        ul_guildcopy,
        ul_ladder,
        ul_exchange,
        ul_pvp,
        ul_melee,
        ul_td,
        ul_insetsoul,
        ul_bombsoulpanel,
        ul_enchanting,
        ul_souluplv,
        ul_insetstone_inset,
        ul_insetstone_hithole,
        ul_insetstone_combine,
        ul_insetstone_pickup,
        ul_insetstone_upgrade,
        ul_fuli_onlineget,
        ul_fuli_dayonline,
        ul_soul_kiteskill
    }
    public UIUnLockBtn.UnLockID m_UnlockID;
    public UIGrid m_Grids;// if exist

	// Use this for initialization
    void Awake() 
    {
        if (m_UnlockID == UnLockID.ul_pvp)
        {
            gameObject.SetActive(true);
            return;
        }
        // Awake does not refresh the button, so its state changes only when the event fires.
        UnLock_Datas.Instance.onUnlockDataChanged += refreshPanel;
    }


    void OnDestroy()
    {
        UnLock_Datas.Instance.onUnlockDataChanged -= refreshPanel;
    }

    void refreshPanel()
    {
        UnLock_Datas.RefreshPanel(gameObject,m_Grids, (int)m_UnlockID);

        if(m_UnlockID == UnLockID.ul_enchanting)
        {
            GoState(Hero.MyHero.IsOpen(TW_VER_OPEN.EQUIP_ENCHANT));  
        }

        if(m_UnlockID == UnLockID.ul_souluplv)
        {
            GoState(Hero.MyHero.IsOpen(TW_VER_OPEN.EQUIP_ADVANCE));
        }

        // This check runs for every unlock id, separately from the two id checks above.
        Btn_EnhancePanel btnhepanel = GetComponent<Btn_EnhancePanel>();
        if (btnhepanel != null && btnhepanel.Btn_EnhanceType == Btn_EnhancePanel.Btn_Enhance.GodBless)
        {
            GoState(Hero.MyHero.IsOpen(TW_VER_OPEN.EQUIP_GODBLESS));
        }
    }

    /// <summary>
    /// This can only hide the button. A true argument, or an already inactive object, leaves it
    /// unchanged.
    /// </summary>
    void GoState(bool isShowEnchanting)
    {
        if (gameObject.activeSelf && !isShowEnchanting)
        {
            gameObject.SetActive(false);
        }
    }
}
