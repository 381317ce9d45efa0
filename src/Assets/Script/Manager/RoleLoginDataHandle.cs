using System;
using System.Collections;
using System.Collections.Generic;

// 角色列表: the roles of the account on the game server, shown in the locker room.
// Filled from the role list (op 247), grown by a created role (op 246), shrunk by a delete;
// the role chosen to enter the game (op 245) is the selected one.
public class RoleLoginDataHandle
{
    private static RoleLoginDataHandle mInstance;

    public static RoleLoginDataHandle Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new RoleLoginDataHandle();
            }
            return mInstance;
        }
    }

    // A dressing Hashtable has keys 1..8 (as Hero.SendDressingData sends it): the ModelIDs slot of each key.
    private static readonly int[] DressSlots = { 5, 0, 1, 2, 3, 4, 6, 7 };

    private List<RoleLoginData> m_roles = new List<RoleLoginData>();
    private RoleLoginData m_createRole;
    private int m_selectedRoleID;

    public int LoginDataCount
    {
        get
        {
            return m_roles.Count;
        }
    }

    public RoleLoginData GetRoleData(int nIndex)
    {
        if (nIndex >= 0 && nIndex < m_roles.Count)
        {
            return m_roles[nIndex];
        }
        return null;
    }

    public RoleLoginData GetSelectedRoleData()
    {
        for (int i = 0; i < m_roles.Count; ++i)
        {
            if (m_roles[i].RoleID == m_selectedRoleID)
            {
                return m_roles[i];
            }
        }
        return null;
    }

    public void SetEnterGameRole(int roleID)
    {
        m_selectedRoleID = roleID;
    }

    public void ClearData()
    {
        m_roles.Clear();
        m_createRole = null;
        m_selectedRoleID = 0;
    }

    public void RemoveLoginData(int roleID)
    {
        m_roles.RemoveAll(delegate(RoleLoginData data) { return data.RoleID == roleID; });
        if (m_selectedRoleID == roleID)
        {
            m_selectedRoleID = 0;
        }
    }

    // The role sent with CreateRole, kept until the server answers with its id.
    public void SaveCreateRoleInfo(int nType, int nSex, string strName, int nHead)
    {
        m_createRole = new RoleLoginData();
        m_createRole.RoleType = nType;
        m_createRole.Sex = nSex;
        m_createRole.Name = strName;
        m_createRole.Face = nHead;
    }

    // Op 246 answered: the saved role gets its id and equipment and joins the end of the list.
    public void CreateNewRole(int roleID, Hashtable htEquip)
    {
        if (m_createRole == null)
        {
            return;
        }
        RoleLoginData data = m_createRole;
        m_createRole = null;
        data.RoleID = roleID;
        LoadDressing(data, htEquip);
        m_roles.Add(data);
    }

    // Op 247 (E_GET_ROLE_INFO.ROLE_INFO): one Hashtable keyed by ROLE_INFO for each role.
    public void SetLoginData(Hashtable htData)
    {
        m_roles.Clear();
        foreach (DictionaryEntry entry in htData)
        {
            Hashtable htRole = (Hashtable)entry.Value;
            RoleLoginData data = new RoleLoginData();
            data.RoleID = (int)htRole[(byte)ROLE_INFO.ROLEID];
            data.Name = (string)htRole[(byte)ROLE_INFO.ROLENAME];
            data.RoleType = (int)htRole[(byte)ROLE_INFO.ROLETYPE];
            data.Sex = (int)htRole[(byte)ROLE_INFO.ROLESEX];
            data.Level = (int)htRole[(byte)ROLE_INFO.ROLELEVEL];
            if (htRole.ContainsKey((byte)ROLE_INFO.ROLE_HEAD))
            {
                data.Face = (int)htRole[(byte)ROLE_INFO.ROLE_HEAD];
            }
            if (htRole.ContainsKey((byte)ROLE_INFO.LOGIN_SCENE_ID))
            {
                data.SceneID = (int)htRole[(byte)ROLE_INFO.LOGIN_SCENE_ID];
            }
            if (htRole.ContainsKey((byte)ROLE_INFO.ROLE_GUILD_ID))
            {
                data.GuildID = (int)htRole[(byte)ROLE_INFO.ROLE_GUILD_ID];
            }
            LoadDressing(data, htRole[(byte)ROLE_INFO.EQUIPMENT] as Hashtable);
            m_roles.Add(data);
        }
        // roles in the order they were made: a newly created role comes last (CharacterFacegrids)
        m_roles.Sort(delegate(RoleLoginData a, RoleLoginData b) { return a.RoleID.CompareTo(b.RoleID); });
    }

    private static void LoadDressing(RoleLoginData data, Hashtable htEquip)
    {
        if (htEquip == null)
        {
            return;
        }
        foreach (DictionaryEntry entry in htEquip)
        {
            int key = Convert.ToInt32(entry.Key);
            if (key >= 1 && key <= DressSlots.Length)
            {
                data.ModelIDs[DressSlots[key - 1]] = (int)entry.Value;
            }
        }
    }
}
