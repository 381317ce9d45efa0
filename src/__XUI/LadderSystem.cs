/*
 * Holds leaderboard entries received as nested hashtables, grouped by a byte board type inside one
 * lazily created shared LadderManager. LoadData converts each entry, replaces any stored entry
 * with the same rank and re-sorts the board, so partial updates merge into an already loaded
 * board. GetListByType and GetItem then read the sorted lists and return null for an unknown type.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class LadderBase
{
    // 名次
    public int rank;

    // 玩家姓名
    public string playerName;

    // 职业
    public int roleType;

    // 等级
    public int level;

    // 得分
    public int score;
    /// <summary>
    /// Secondary score, read from entry key 5; it stays 0 when the entry lacks that key.
    /// </summary>
    public int score2;

    // 绿色装备数
    public int nGreen;

    // 橙装数
    public int nOrange;

    // 紫装数
    public int nViolet;

    // 魔法装备数
    public int nMF;
}

public class LadderManager
{
    public static LadderManager mInstance = null;
    public Dictionary<byte, List<LadderBase>> m_dicInfo = new Dictionary<byte, List<LadderBase>>();

    public static LadderManager Instance
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }
    
    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new LadderManager();
        }
    }

    public void ClearData()
    {
        m_dicInfo.Clear();
    }

    public void LoadData(byte type, Hashtable ht)
    {
        if (!m_dicInfo.ContainsKey(type))
        {
            m_dicInfo.Add(type, new List<LadderBase>());
        }

        foreach (DictionaryEntry de in ht)
        {
            LadderBase dataBase = new LadderBase();
            // Hashtable keys are zero-based positions, so key 0 becomes rank 1; the key must be a
            // boxed int or the cast throws.
            dataBase.rank = (int)de.Key + 1;
            Hashtable data = (Hashtable)de.Value;
            dataBase.playerName = (string)data[(byte)0];
            dataBase.level = (int)data[(byte)2];
            dataBase.roleType = (int)data[(byte)1];
            if (data.ContainsKey((byte)4))
            {
                dataBase.score = (int)data[(byte)4];
            }
            if (data.ContainsKey((byte)5))
            {
                dataBase.score2 = (int)data[(byte)5];
            }

            // Removing the stored entry with the same rank lets a resent entry overwrite it
            // instead of duplicating it; only the first match is removed.
            for (int i = 0; i < m_dicInfo[type].Count; i++)
            {
                if (m_dicInfo[type][i].rank == dataBase.rank)
                {
                    m_dicInfo[type].RemoveAt(i);
                    break;
                }
            }

            // Only board type 7 carries equipment counts, at keys 6 to 9; for other types they
            // stay 0.
            if (type == 7)
            {
                dataBase.nGreen = (int)data[(byte)6];
                dataBase.nOrange = (int)data[(byte)7];
                dataBase.nViolet = (int)data[(byte)8];
                dataBase.nMF = (int)data[(byte)9];
            }

            m_dicInfo[type].Add(dataBase);
        }
        m_dicInfo[type].Sort(SortLadder);
    }

    public static int SortLadder(LadderBase a, LadderBase b)
    {
        // Subtraction sorts ascending by rank: for ranks 3 and 1 it returns 2, which puts rank 1
        // first.
        return a.rank - b.rank;
    }

    public List<LadderBase> GetListByType(byte type)
    {
        if (!m_dicInfo.ContainsKey(type))
        {
            return null;
        }

        return m_dicInfo[type];
    }

    public LadderBase GetItem(byte type, int index)
    {
        if (!m_dicInfo.ContainsKey(type))
        {
            return null;
        }

        // The index is a position in the sorted list, so index 0 is the best rank loaded, which
        // need not be rank 1.
        if (index < m_dicInfo[type].Count)
        {
            return m_dicInfo[type][index];
        }

        return null;
    }
}
