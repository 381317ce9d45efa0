/*
 * Loads the talent table into an ordered list and answers questions about a talent's role and slot
 * kind. Each CSV row becomes one TalentBase, and text cells turn literal backslash-n pairs into
 * line breaks. The list belongs to the TalentDatabase instance. FindTalentByID scans it linearly
 * and returns the first row with the ID, or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSVHelper;

public class TalentBase
{
    public int TalentID;
    public int TalentType;
    public int TalentSlot;
    /// <summary>
    /// Null when the CSV cell is "0", meaning no preconditions; otherwise it holds one talent ID
    /// per semicolon-separated entry.
    /// </summary>
    public int[] Preconditions;
    public int Level;
    public string TitleName;
    public int LimitLevel;
    public int Param1;
    public string Param2;
    public string Param3;
    public string Desc1;
    public string Desc2;
    public string Desc3;
    public string Desc4;
    public string Desc5;
    public string Desc6;
    public int SoulMax;
    public int SoulNextLevelID;
    public int SoulBookID;
    public string SoulDesc;

    public int RoleLimit
    {
        // Integer division by 100000 keeps the leading digits, e.g. TalentID 312045 gives 3.
        get { return this.TalentID / 100000; }
    }

    public bool IsSkillSlot()
    {
        if (this.TalentType == 1003 || this.TalentType == 1002
            || this.TalentType == 1001 || this.TalentType == 1004
            || this.TalentType == 1005)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsSoulSkill()
    {
        // True only for talents in a slot (TalentSlot above 0) that are either type 1004 or have a
        // next soul level set.
        return this.TalentSlot > 0 && (this.TalentType == 1004 || this.SoulNextLevelID != 0);
    }
}

public class TalentDatabase : CsvLoader
{
    private List<TalentBase> mTalentList = new List<TalentBase>();
    public List<TalentBase> AllTalents
    {
        get
        {
            return this.mTalentList;
        }
    }

    public override string GetCsvFileName()
    {
        return "talentconfig";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        this.mTalentList.Clear();
        foreach (CsvRow row in rows)
        {
            string[] values = row.ToArray();
            int len = values.Length;
            if (len == 0)
                continue;
            else
            {
                TalentBase talentBase = new TalentBase();
                if (!int.TryParse(values[0], out talentBase.TalentID))
                    continue;

                int.TryParse(values[1], out talentBase.TalentType);
                // Column 2 holds the preconditions, while TalentSlot comes from column 3.
                // int.Parse throws on a non-numeric entry and ends the whole load, unlike the
                // TryParse fields, which fall back to 0.
                if (values[2] != "0")
                {
                    string[] vs = values[2].Split(new char[] { ';' });
                    talentBase.Preconditions = new int[vs.Length];
                    for (int i = 0; i < vs.Length; ++i)
                    {
                        talentBase.Preconditions[i] = int.Parse(vs[i]);
                    }
                }
                int.TryParse(values[3], out talentBase.TalentSlot);
                int.TryParse(values[4], out talentBase.Level);
                // Every row needs at least 20 cells, since columns up to index 19 are read without
                // a length check.
                talentBase.TitleName = values[5].Replace("\\n","\n");
                int.TryParse(values[6], out talentBase.LimitLevel);
                int.TryParse(values[7], out talentBase.Param1);
                talentBase.Param2 = values[8];
                talentBase.Param3 = values[9];
                talentBase.Desc1 = values[10].Replace("\\n", "\n");
                talentBase.Desc2 = values[11].Replace("\\n", "\n");
                talentBase.Desc3 = values[12].Replace("\\n", "\n");
                talentBase.Desc4 = values[13].Replace("\\n", "\n");
                talentBase.Desc5 = values[14].Replace("\\n", "\n");
                talentBase.Desc6 = values[15].Replace("\\n", "\n");
                int.TryParse(values[16], out talentBase.SoulMax);
                int.TryParse(values[17], out talentBase.SoulNextLevelID);
                int.TryParse(values[18], out talentBase.SoulBookID);
                talentBase.SoulDesc = values[19].Replace("\\n", "\n");
                this.mTalentList.Add(talentBase);
            }
        }
        rows.Clear();
        rows = null;
    }

    public TalentBase FindTalentByID(int talentID)
    {
        foreach (TalentBase t in this.mTalentList)
        {
            if (t.TalentID == talentID)
            {
                return t;
            }
        }

        return null;
    }
}
