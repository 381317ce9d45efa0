/*
 * Computes monster stats from one row of the role attribute table held in a shared static buffer.
 * GetDataFromConfig must run first, after Init has loaded RoleAttrDatabase, to copy a role type's
 * row into m_Data. Every getter then reads that buffer, so the stats belong to the most recently
 * loaded role. HP and attack are scaled by the difficulty of the hero's current story and by the
 * number of players in the multiplayer room, and AdjustLevelByDiff raises a level by difficulty.
 */
using UnityEngine;

public static class MonsterAttrCalc
{
    /// <summary>
    /// Shared by all callers; when a lookup fails it keeps the previous role's values, because
    /// GetAttrGroupData writes only on a match.
    /// </summary>
    private static int[] m_Data = new int[(int)RoleAttrIndex.Role_Num_Index];//这地方跟着属性生成的csv文件列的个数走。

    // translate MonsterMgr.cs 中c++代码：GetMonsterMaxHp()、GetMonsterAttackPower()、
    //  GetMonsterDefPower()、GetMonsterDodgeRate()、GetMonsterCriticalValue()
    public static void Init()
    {
        RoleAttrDatabase.Instance.Init();
    }

    public static bool GetDataFromConfig(int roleTypeID)
    {
        bool bRes = RoleAttrDatabase.Instance.GetAttrGroupData(roleTypeID, ref m_Data);
        return bRes;
    }

    public static int GetMonsterMaxHp(int monsterLevel)
    {
        int nBaseVit = m_Data[(int)RoleAttrIndex.Role_VIT];
        int nAddVit = m_Data[(int)RoleAttrIndex.Role_VIT_ADD];
        int nStatic = m_Data[(int)RoleAttrIndex.Role_BaseHp];
       
        // Example: BaseHp 100, VIT 5 and VIT_ADD 2 at level 3 give 100 + (5 + 2 * 2) * 10 = 190
        // before difficulty scaling.
        int nRes = nStatic + (nBaseVit + nAddVit * (monsterLevel - 1)) * 10;
        nRes = AdjustHpByDifficulty(nRes);
        return nRes;
    }

    public static int GetMonsterAttackPower(int monsterLevel)
    {
        int nBaseStr = m_Data[(int)RoleAttrIndex.Role_STR];
        int nAddStr = m_Data[(int)RoleAttrIndex.Role_STR_ADD];
        int nBaseAttackPower = m_Data[(int)RoleAttrIndex.Role_BaseAttackPower];

        int nRes = nBaseAttackPower + (nBaseStr + nAddStr * (monsterLevel - 1)) * 2;
        nRes = AdjustAtkByDifficulty(nRes);
        return nRes;
    }

    public static int GetMonsterDefPower(int monsterLevel)
    {
        int nBaseStr = m_Data[(int)RoleAttrIndex.Role_STR];
        int nAddStr = m_Data[(int)RoleAttrIndex.Role_STR_ADD];
        int nBaseDefPower = m_Data[(int)RoleAttrIndex.Role_BaseDefPower];

        // Defense uses the same STR columns as attack but gets no difficulty scaling.
        int nRes = nBaseDefPower + (nBaseStr + nAddStr * (monsterLevel - 1)) * 2;
        return nRes;
    }

    public static int GetMonsterDodgeRate(int monsterLevel)
    {
        int nBaseAgi = m_Data[(int)RoleAttrIndex.Role_AGI];
        int nAddAgi = m_Data[(int)RoleAttrIndex.Role_AGI_ADD];
        int nBaseDodge = m_Data[(int)RoleAttrIndex.Role_BaseDodge];

        int nRes = nBaseDodge + (nBaseAgi + nAddAgi * (monsterLevel - 1)) * 2;
        // Example: nRes 400 gives sqrt 20 * 0.007 = 0.14, then times 100 and truncated, 14; the
        // result grows with the square root, so four times the sum only doubles it.
        float f = Mathf.Sqrt(nRes) * 0.007f;
        int nRes2 = (int)(f * 100.0f);
        return nRes2;
    }

    public static int GetMonsterCriticalValue()
    {
        return m_Data[(int)RoleAttrIndex.Role_CriticalValue];
    }

    public static int GetMonsterDropExp(int nLevel)
    {
        int nPram = m_Data[(int)RoleAttrIndex.Role_ExpParam];
        // nPram / 100 is integer division done before the multiply, so 250 gives factor 2 and
        // anything under 100 gives 0; level 4 with 250 yields (10 + 20) * 2 = 60.
        int nRes = (10 + 5 * nLevel) * (nPram / 100);
        return nRes;
    }

    public static int GetMonsterType()
    {
        return m_Data[(int)RoleAttrIndex.Role_MonsterType];
    }

    public static int GetMonsterBodyR()
    {
        return m_Data[(int)RoleAttrIndex.Role_BodyR];
    }

    public static int AdjustHpByDifficulty(int nInputvalue)
    {

        int storyID = Hero.MyHero.CurStoryID;
        int hardLevel = GameConfig.Instance.StorymodeDB.GetHardLevelByID(storyID);

        int nTeamMembers = MultiplayManager.Instance.MembersInRoom.Count;
        // Percent multipliers for 2, 3 and 4 players are 175/250/325 at difficulty 1, 185/270/355
        // at 2 and 195/290/385 at 3; any other member count or difficulty returns the input
        // unchanged. Example: 190 at difficulty 1 with 2 players gives 190 * 175 / 100 = 332,
        // truncated.
        if (1 == hardLevel)
        {
            if (2 == nTeamMembers)
            {
                // The multiply comes before the divide, so with the 385 factor inputs above about
                // 5.5 million overflow int.
                nInputvalue = (nInputvalue * 175) / 100;
            }
            else if (3 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 250) / 100;
            }
            else if (4 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 325) / 100;
            }
        }
        else if (hardLevel == 2)
        {
            if (2 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 185) / 100;
            }
            else if (3 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 270) / 100;
            }
            else if (4 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 355) / 100;
            }
        }
        else if (hardLevel == 3)
        {
            if (2 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 195) / 100;
            }
            else if (3 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 290) / 100;
            }
            else if (4 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 385) / 100;
            }
        }

        return nInputvalue;

    }

    public static int AdjustAtkByDifficulty(int nInputvalue)
    {
        int storyID = Hero.MyHero.CurStoryID;
        int hardLevel = GameConfig.Instance.StorymodeDB.GetHardLevelByID(storyID);

        int nTeamMembers = MultiplayManager.Instance.MembersInRoom.Count;
        // Only difficulties 2 and 3 raise attack, both by 5, 10 and 15 percent for 2, 3 and 4
        // players; other member counts or difficulties return the input.
        if (2 == hardLevel)
        {
            if (2 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 105) / 100;
            }
            else if (3 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 110) / 100;
            }
            else if (4 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 115) / 100;
            }
        }
        else if (3 == hardLevel)
        {
            if (2 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 105) / 100;
            }
            else if (3 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 110) / 100;
            }
            else if (4 == nTeamMembers)
            {
                nInputvalue = (nInputvalue * 115) / 100;
            }
        }

        return nInputvalue;
    }

    // 根据难度，调整怪物等级
    public static int AdjustLevelByDiff(int nInputValue) 
    {
        int storyID = Hero.MyHero.CurStoryID;
        int hardLevel = GameConfig.Instance.StorymodeDB.GetHardLevelByID(storyID);

        // Difficulty 2 adds 25 levels and 3 adds 50; other values return the level unchanged.
        if (2 == hardLevel)
        {
            nInputValue = nInputValue+ 25;
        }

        else if (3 == hardLevel)
        {
            nInputValue = nInputValue + 50;
        }

        return nInputValue;
    }
}
