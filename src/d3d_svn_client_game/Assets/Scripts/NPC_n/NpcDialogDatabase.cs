/*
 * Loads npcdialogconfig rows into a map from NPC ID to that NPC's dialog lines, kept in file
 * order.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
using UnityEngine;

public class NpcDialogDatabase : CsvLoader
{
    public Dictionary<int, List<string>> m_npcDialog = new Dictionary<int, List<string>>();

    public override string GetCsvFileName()
    {
        return "npcdialogconfig";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        m_npcDialog.Clear();

        foreach (var item in rows)
        {
            //get an element
            string[] lineVal = item.ToArray();

            //读取数据
            if (lineVal.Length == 0)
                continue;

            int id = 0;
            if (!Int32.TryParse(lineVal[0], out id))
                continue;

            if (!m_npcDialog.ContainsKey(id))
                m_npcDialog[id] = new List<string>();

            // The two-character text backslash-n becomes a real newline. Rows with a repeated ID
            // append to that ID's list, so one NPC can have several lines.
            m_npcDialog[id].Add(lineVal[1].Replace("\\n", "\n"));
        }

        rows.Clear();
        rows = null;
    }
}
