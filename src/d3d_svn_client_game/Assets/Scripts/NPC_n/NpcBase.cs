/*
 * Loads NPC configuration rows from the npcconfig CSV into NpcBase records and looks them up by
 * ID. LoadFromCSV rebuilds both the instance list and the static m_chooseNpc list, which all
 * NpcDatabase instances share. FindNpcByID searches linearly and returns the first match or null.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
using UnityEngine;

public class NpcBase
{
    public int uid;
    public int nType;
    public string titlename;
    public string npcicon;
    public int nMapID;
    public bool isGate;
    public int canGoto;
}

public class NpcDatabase : CsvLoader
{
    public List<NpcBase> m_npcConfigs = new List<NpcBase>();
    public static List<NpcBase> m_chooseNpc = new List<NpcBase>();
    public override string GetCsvFileName()
    {
        return "npcconfig";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        m_npcConfigs.Clear();

        m_chooseNpc.Clear();

        int id, type, mapid, goto_;
        string npcicon, titlename;

        foreach (var item in rows)
        {
            //get an element
            string[] lineVal = item.ToArray();

            //读取数据
            if (lineVal.Length == 0)
                continue;

            NpcBase pConfig = new NpcBase();
            id = 0; type = 0; mapid = 0; goto_ = 0;
            npcicon = string.Empty; titlename = string.Empty;

            // Rows whose first column is not an integer are skipped; other numeric columns fall
            // back to 0. Columns 0 to 6 are read, so each row needs at least seven.
            if (!Int32.TryParse(lineVal[0], out id))
                continue;

            Int32.TryParse(lineVal[1], out type);

            titlename = lineVal[2];
            npcicon = lineVal[3];
            Int32.TryParse(lineVal[4], out mapid);

            Int32.TryParse(lineVal[6], out goto_);

            pConfig.uid = id;
            pConfig.nType = type;
            pConfig.titlename = titlename;
            pConfig.npcicon = npcicon;
            pConfig.nMapID = mapid;
            pConfig.canGoto = goto_;

            m_npcConfigs.Add(pConfig);

            int pro = 0;
            // Column 0 is parsed again, and any row with a non-zero ID also goes into m_chooseNpc.
            if (Int32.TryParse(lineVal[0], out pro))
            {
                if (pro != 0)
                {
                    m_chooseNpc.Add(pConfig);
                }
            }

            // Setting isGate after the record is stored still works, because both lists hold the
            // same object. Only the exact text "1" counts as a gate.
            if (lineVal[5] == "1")
                pConfig.isGate = true;
            else
                pConfig.isGate = false;
        }

        // Empties the caller's list in place; the null assignment affects only the local
        // parameter.
        rows.Clear();
        rows = null;
    }

    public NpcBase FindNpcByID(int npcID)
    {
        foreach (NpcBase item in m_npcConfigs)
        {
            if (item.uid == npcID)
                return item;
        }
        return null;
    }
}
