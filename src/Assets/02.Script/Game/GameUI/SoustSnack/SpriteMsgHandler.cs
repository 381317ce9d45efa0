/*
 * Handles the sprite system's network traffic. Request methods send operation 145 with a sub-code
 * under parameter key 0, and ProcessOperationResponse switches on the sub-code found under key 0
 * of each response. Responses are unpacked from Photon parameter tables into SpriteSetData and
 * SpriteSetSkill objects and stored in the static KiteDatas, after which KiteSysControl and
 * KiteskillGrid_list are refreshed only when their instances exist. ProcessEventData applies
 * broadcast changes for any player. The singleton itself holds no state, so panels opened later
 * read what KiteDatas keeps.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class SpriteMsgHandler
{
    private static SpriteMsgHandler m_Instance;

    /// <summary>
    /// Created lazily on first access; the only fields are static, so the instance just routes
    /// calls.
    /// </summary>
    public static SpriteMsgHandler Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new SpriteMsgHandler();
            }
            return m_Instance;
        }
    }
    public void ProcessOperationResponse(OperationResponse operationResponse)
    {
        // Key 0 must hold a boxed byte, since unboxing needs the exact type; every key read below
        // is unboxed the same way and throws InvalidCastException on any other type.
        byte operationCode = (byte)operationResponse.Parameters[(byte)0];
        switch (operationCode)
        {
            // Full detail refresh: the level list is rebuilt with the current level at index 0
            // and, when key 25 is present, the next level at index 1, and the skill map is
            // refilled.
            case 1:
                {
                    // Keys 33, 34 and 35 are read before the null check but stored only after it,
                    // so a response without the level table under key 24 leaves KiteDatas
                    // untouched.
                    int itemID = (int)operationResponse.Parameters[(byte)33];
                    int itemValue = (int)operationResponse.Parameters[(byte)34];
                    int maxLevel = (int)operationResponse.Parameters[(byte)35];

                    Hashtable dt;
                    dt = (Hashtable)operationResponse.Parameters[(byte)24];
                    if (dt == null)
                    {
                        break;
                    }
                    // Keys 4 through 16 of the level table map in order onto the thirteen
                    // SpriteSetData fields; the same layout is read for key 25 here and in case
                    // 10.
                    SpriteSetData data = new SpriteSetData();
                    data.m_nLevel = (int)dt[(byte)4];
                    data.m_nModelID = (int)dt[(byte)5];
                    data.m_nNextExp = (int)dt[(byte)6];
                    data.m_nNextMaxExp = (int)dt[(byte)7];
                    data.m_nUnlockSkillID = (int)dt[(byte)8];
                    data.m_nNeedCount = (int)dt[(byte)9];
                    data.m_nNeedMoney = (int)dt[(byte)10];
                    data.m_Atk = (int)dt[(byte)11];
                    data.m_Def = (int)dt[(byte)12];
                    data.m_HP = (int)dt[(byte)13];
                    data.m_MP = (int)dt[(byte)14];
                    data.m_Crit = (int)dt[(byte)15];
                    data.m_Dodge = (int)dt[(byte)16];

                    KiteDatas.m_nItemID = itemID;
                    KiteDatas.m_nItemValue = itemValue;
                    KiteDatas.m_nMaxLevel = maxLevel;

                    KiteDatas.KITEDATA_list.Clear();
                    KiteDatas.KITEDATA_list.Add(data);

                    // Without key 25 the list holds only the current level, while case 10 later
                    // reads index 1.
                    if (operationResponse.Parameters.ContainsKey((byte)25))
                    {
                        Hashtable nextdt;
                        nextdt = (Hashtable)operationResponse.Parameters[(byte)25];
                        SpriteSetData nextdata = new SpriteSetData();
                        nextdata.m_nLevel = (int)nextdt[(byte)4];
                        nextdata.m_nModelID = (int)nextdt[(byte)5];
                        nextdata.m_nNextExp = (int)nextdt[(byte)6];
                        nextdata.m_nNextMaxExp = (int)nextdt[(byte)7];
                        nextdata.m_nUnlockSkillID = (int)nextdt[(byte)8];
                        nextdata.m_nNeedCount = (int)nextdt[(byte)9];
                        nextdata.m_nNeedMoney = (int)nextdt[(byte)10];
                        nextdata.m_Atk = (int)nextdt[(byte)11];
                        nextdata.m_Def = (int)nextdt[(byte)12];
                        nextdata.m_HP = (int)nextdt[(byte)13];
                        nextdata.m_MP = (int)nextdt[(byte)14];
                        nextdata.m_Crit = (int)nextdt[(byte)15];
                        nextdata.m_Dodge = (int)nextdt[(byte)16];

                        KiteDatas.KITEDATA_list.Add(nextdata);
                    }

                    Hashtable sk;
                    sk = (Hashtable)operationResponse.Parameters[(byte)26];
                    // Cleared before the null check, so a response with no skill table leaves the
                    // map empty.
                    KiteDatas.KiteSkills.Clear();
                    if (sk != null)
                    {
                        // Each key of the skill table is the slot number and its value a table of
                        // that skill's fields; the map itself is keyed by skill ID, not by slot.
                        foreach (int n in sk.Keys)
                        {
                            SpriteSetSkill skill = new SpriteSetSkill();
                            Hashtable skilldt = (Hashtable)sk[n];
                            skill.m_slot = n;
                            skill.m_ID = (int)skilldt[(byte)20];
                            skill.m_nExp = (int)skilldt[(byte)21];
                            skill.m_nLevel = (int)skilldt[(byte)22];
                            skill.m_nMaxLevel = (int)skilldt[(byte)23];
                            skill.m_nUnLockLV = (int)skilldt[(byte)2];
                            KiteDatas.KiteSkills.Add(skill.m_ID, skill);
                        }
                    }
                    // RefreshDatas gets the stored m_KiteLV, which this case does not change.
                    if (KiteSysControl.Instance != null)
                    {
                        KiteSysControl.Instance.RefreshDatas(KiteDatas.m_KiteLV);
                    }
                    if(KiteskillGrid_list.Instance != null)
                    {
                        KiteskillGrid_list.Instance.RefreshGrid();
                    }
                    break;
                }
            // Carries only a result code under key 1; ShowResultBox shows nothing on success.
            case 9:
                {
                    byte MsgRlt = (byte)operationResponse.Parameters[(byte)1];
                    ShowResultBox((SPRITE_MSG_RESULT)MsgRlt);
                    break;
                }
            // Upgrade failure: only the bless value from key 6 is stored, and the panel previews
            // the next level while that level is at most 10; at level 9 it refreshes with 10, at
            // level 10 no refresh happens.
            case 5:
                {
                    KiteDatas.m_KiteBless = (int)operationResponse.Parameters[(byte)6];
                    if (KiteSysControl.Instance != null && KiteDatas.m_KiteLV + 1 <= 10)
                    {
                        KiteSysControl.Instance.RefreshDatas(KiteDatas.m_KiteLV + 1);
                    }
                    // Failure is reported as red text in the log rather than in a box.
                    GameUITextLog.Instance.PushTextShow(GameConfig.GetString("KITE_UPGRADEFAIL"), GameUITextLog.SYSTEM_RED, 2f);
                    break;
                }
            // Upgrade success: key 4 carries the new level and key 6 the bless value.
            case 10:
                {
                    int nextlvl = (int)operationResponse.Parameters[(byte)4];
                    KiteDatas.m_KiteBless = (int)operationResponse.Parameters[(byte)6];
                    if (operationResponse.Parameters.ContainsKey((byte)26))
                    {
                        Hashtable sk;
                        sk = (Hashtable)operationResponse.Parameters[(byte)26];
                        SpriteSetSkill skill = new SpriteSetSkill();
                        // Unlike case 1, where the slot is the outer table key, here the slot
                        // comes from key 32 inside the skill table; any entry with the same skill
                        // ID is replaced.
                        skill.m_slot = (int)sk[(byte)32];
                        skill.m_ID = (int)sk[(byte)20];
                        skill.m_nExp = (int)sk[(byte)21];
                        skill.m_nLevel = (int)sk[(byte)22];
                        skill.m_nMaxLevel = (int)sk[(byte)23];
                        skill.m_nUnLockLV = (int)sk[(byte)2];
                        if (KiteDatas.KiteSkills.ContainsKey(skill.m_ID))
                        {
                            KiteDatas.KiteSkills.Remove(skill.m_ID);
                        }
                        KiteDatas.KiteSkills.Add(skill.m_ID, skill);
                        if (KiteskillGrid_list.Instance != null)
                        {
                            KiteskillGrid_list.Instance.RefreshGrid();
                        }
                    }
                    if (operationResponse.Parameters.ContainsKey((byte)25))
                    {
                        Hashtable nextdt;
                        nextdt = (Hashtable)operationResponse.Parameters[(byte)25];
                        SpriteSetData nextdata = new SpriteSetData();
                        nextdata.m_nLevel = (int)nextdt[(byte)4];
                        nextdata.m_nModelID = (int)nextdt[(byte)5];
                        nextdata.m_nNextExp = (int)nextdt[(byte)6];
                        nextdata.m_nNextMaxExp = (int)nextdt[(byte)7];
                        nextdata.m_nUnlockSkillID = (int)nextdt[(byte)8];
                        nextdata.m_nNeedCount = (int)nextdt[(byte)9];
                        nextdata.m_nNeedMoney = (int)nextdt[(byte)10];
                        nextdata.m_Atk = (int)nextdt[(byte)11];
                        nextdata.m_Def = (int)nextdt[(byte)12];
                        nextdata.m_HP = (int)nextdt[(byte)13];
                        nextdata.m_MP = (int)nextdt[(byte)14];
                        nextdata.m_Crit = (int)nextdt[(byte)15];
                        nextdata.m_Dodge = (int)nextdt[(byte)16];
                        // Moves the old next-level data into the current slot and stores the new
                        // next level; this needs KITEDATA_list to already hold two entries, as
                        // case 1 leaves it when its response had key 25, or the index 1 read
                        // fails.
                        KiteDatas.KITEDATA_list[0] = KiteDatas.KITEDATA_list[1];
                        KiteDatas.KITEDATA_list[1] = nextdata;
                    }

                    if (KiteSysControl.Instance != null)
                    {
                        // m_KiteLV still holds the old level while ChangeKite runs; it is updated
                        // just after.
                        KiteSysControl.Instance.ChangeKite(Hero.MyHero.myRoleData.RoleID, nextlvl, false);
                    }

                    KiteDatas.m_KiteLV = nextlvl;
                    if (KiteSysControl.Instance != null)
                    {
                        KiteSysControl.Instance.RefreshDatas(KiteDatas.m_KiteLV);
                    }
                    if(KiteskillGrid_list.Instance != null)
                    {
                        KiteskillGrid_list.Instance.RefreshGrid();
                    }
                    if(KiteSysControl.Instance != null)
                    {
                        // Returns the upgrade buttons to their idle state and clears the upgrade
                        // flag, so the panel can start another upgrade.
                        KiteSysControl.Instance.KITE_UPGRADE = false;
                        KiteSysControl.Instance.Btn_upgrade.SetActive(true);
                        KiteSysControl.Instance.Btn_upgrade_confirm.SetActive(false);
                        KiteSysControl.Instance.Btn_upgrade_cancel.SetActive(false);
                        KiteSysControl.Instance.RefreshDatas(KiteDatas.m_KiteLV);
                    }
                    // The success box is shown even when no sprite panel is open.
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_DIAMONDSUCCESS"), null);
                    break;
                }
            case 11:
                {
                    // Skill change: key 17 holds the new current skill ID.
                    int newSkillID = (int)operationResponse.Parameters[(byte)17];
                    KiteDatas.m_KiteNowSkill = newSkillID;
                    if(KiteskillGrid_list.Instance != null)
                    {
                        KiteskillGrid_list.Instance.RefreshGrid();
                    }
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("KITE_CHANGESUCCESS"), null);
                    break;
                }
            case 12:
                {
                    // Skill upgrade: key 17 holds the ID being replaced and keys 20 to 23 and 2
                    // describe its successor, which takes over the old entry's slot and, if the
                    // old skill was current, the current-skill ID. Example: upgrading skill 300 in
                    // slot 2 to 301 removes key 300 and stores 301 with slot 2. If the old ID is
                    // not in the map, the new skill keeps slot 0.
                    int type = (int)operationResponse.Parameters[(byte)17];
                    SpriteSetSkill skill = new SpriteSetSkill();
                    skill.m_ID = (int)operationResponse.Parameters[(byte)20];
                    skill.m_nExp = (int)operationResponse.Parameters[(byte)21];
                    skill.m_nLevel = (int)operationResponse.Parameters[(byte)22];
                    skill.m_nMaxLevel = (int)operationResponse.Parameters[(byte)23];
                    skill.m_nUnLockLV = (int)operationResponse.Parameters[(byte)2];
                    if (type == KiteDatas.m_KiteNowSkill)
                    {
                        KiteDatas.m_KiteNowSkill = skill.m_ID;
                    }
                    if(KiteDatas.KiteSkills.ContainsKey(type))
                    {
                        skill.m_slot = KiteDatas.KiteSkills[type].m_slot;
                        KiteDatas.KiteSkills.Remove(type);
                    }
                    KiteDatas.KiteSkills[skill.m_ID] = skill;
                    if (KiteskillGrid_list.Instance != null)
                    {
                        KiteskillGrid_list.Instance.RefreshGrid();
                    }
                    break;
                }
            case 13:
                {
                    // Partial update: keys 4 (level), 18 (bless) and 17 (current skill) are each
                    // applied only when present, refreshing only the views that show them; a
                    // response with none of them changes nothing.
                    if(operationResponse.Parameters.ContainsKey((byte)4))
                    {
                        KiteDatas.m_KiteLV = (int)operationResponse.Parameters[(byte)4];
                        if (KiteSysControl.Instance != null)
                        {
                            KiteSysControl.Instance.RefreshDatas(KiteDatas.m_KiteLV);
                        }
                    }
                    
                    if(operationResponse.Parameters.ContainsKey((byte)18))
                    {
                        KiteDatas.m_KiteBless = (int)operationResponse.Parameters[(byte)18];
                        if (KiteSysControl.Instance != null)
                        {
                            KiteSysControl.Instance.RefreshDatas(KiteDatas.m_KiteLV);
                        }
                    }
                    if(operationResponse.Parameters.ContainsKey((byte)17))
                    {
                        KiteDatas.m_KiteNowSkill = (int)operationResponse.Parameters[(byte)17];
                        if (KiteskillGrid_list.Instance != null)
                        {
                            KiteskillGrid_list.Instance.RefreshGrid();
                        }
                    }
                    break;
                }

        }

    }

    public void ProcessEventData(EventData eventData)
    {
        // Events concern any player, identified by key 36; local flags change only when that ID
        // matches the hero's RoleID.
        switch (eventData.Code)
        {
            case 199:
                {
                    int nTagPlayerID = (int)eventData[(byte)36];
                    int nKiteLV = (int)eventData[(byte)4];
                    // The show flag arrives as a byte, and only the value 1 counts as shown.
                    bool bKiteShow = ((byte)eventData[(byte)19] == 1);
                    if (nTagPlayerID == Hero.MyHero.myRoleData.RoleID)
                    {
                        //Spirit show setting
                        KiteDatas.m_KiteShow = bKiteShow;
                        // Called after the flag is stored, so whatever it notifies reads the new
                        // value.
                        Hero.MyHero.BoardCastAttrDataChanged(Hero.E_ATTR_DATA.SPRITE_SHOW);
                    }
                    if (KiteSysControl.Instance != null)
                    {
                        KiteSysControl.Instance.ChangeKite(nTagPlayerID, nKiteLV, bKiteShow);
                        // RefreshDatas gets the local m_KiteLV, not nKiteLV, so the panel keeps
                        // the local level even when the event concerns another player.
                        KiteSysControl.Instance.RefreshDatas(KiteDatas.m_KiteLV);
                    }
                    break;
                }
            case 200:
                {
                    // Like 199 but without a show flag: the sprite is changed with show set to
                    // false and no local state is stored.
                    int nTagPlayerID = (int)eventData[(byte)36];
                    int nKiteLV = (int)eventData[(byte)4];
                    if (KiteSysControl.Instance != null)
                    {
                        KiteSysControl.Instance.ChangeKite(nTagPlayerID, nKiteLV, false);
                        KiteSysControl.Instance.RefreshDatas(KiteDatas.m_KiteLV);
                    }
                    break;
                }
        }
    }

    //请求宠物信息
    public void RequestSpriteDetail()
    {
        // Every request uses operation 145 and differs only in the sub-code under key 0 and any
        // extra keys.
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add((byte)0, (byte)1);

        Game.Instance.SendToServer(145, dict, true);
    }

    public void RequestShowHide(bool bShow)
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add((byte)0, (byte)4);
        // The flag is sent as a boxed int 1 or 0, not as a byte or bool.
        dict.Add((byte)2, (bShow == true) ? 1 : 0);
        Game.Instance.SendToServer(145, dict, true);
    }

    //请求升级
    public void RequestUpgrade()
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add((byte)0, (byte)5);
        Game.Instance.SendToServer(145, dict, true);
    }

    //改变技能
    public void RequestChangeSkill(int nID)
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add((byte)0, (byte)11);
        // The skill ID goes under key 20, the same key responses use for skill IDs.
        dict.Add((byte)20, nID);
        Game.Instance.SendToServer(145, dict, true);
    }
    //升级技能
    public void RequestUpgradeSkill(int nID)
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        // Sub-code 12, the value handled by case 12 of ProcessOperationResponse, which may store
        // the skill under a new ID.
        dict.Add((byte)0, (byte)12);
        dict.Add((byte)20, nID);
        Game.Instance.SendToServer(145, dict, true);
    }

    void ShowResultBox(SPRITE_MSG_RESULT eRlt)
    {
        // Success needs no message.
        if (eRlt == SPRITE_MSG_RESULT.ESMR_SUCCEED)
        {
            return;
        }
        if(eRlt == SPRITE_MSG_RESULT.ESMR_LESSITEM)
        {
            // Not enough items: a yes/no box whose yes opens the online shop in the main menu; the
            // callback returns true either way.
            GameUIMessageBox.DoMessageBox(GameConfig.GetString(eRlt.ToString()),((bool bYes) =>
            {
                if (bYes)
                {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ONLINESHOP);
                }
                return true;
            } ), false);
            return;
        }
        // The enum member's name is the config key for its message text.
        string strRef = eRlt.ToString();
        string strShow = GameConfig.GetString(strRef);
        // No box is shown when the looked-up text is empty or equals "UNKNOWN".
        if (strShow == string.Empty || strShow == "UNKNOWN")
        {
            return;
        }
        GameUIMessageBox.DoMessageOKBox(strShow, null);
    }

    private static GameUIMessageBox.MsgBoxResultHandler dh;
}
