/*
 * Reads task rows from the "activetaskconfig" CSV into one static dictionary keyed by task id,
 * then answers lookups by id or by task type. Types above 100 are folded down by 100 in both type
 * queries, so a type and its +100 form are treated as the same type. A static helper separately
 * reports whether local time falls between Friday noon and the end of Sunday.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CSVHelper;

public class Activetaskconfig : CsvLoader
{
    /// <summary>
    /// Static and shared by every instance; LoadFromCSV clears and refills it, and the lookups
    /// return empty or null results until a load has run.
    /// </summary>
    public static readonly Dictionary<int, ActiveTaskInfo> m_Datas = new Dictionary<int, ActiveTaskInfo>();

    public const int TW_GIFT_MAX_VAL = 100;

    public override string GetCsvFileName()
    {
        return "activetaskconfig";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        m_Datas.Clear();
        int key;
        int i;
        foreach (var row in rows)
        {
            // Column order is fixed: id, type, step, item, num, gem, gold, refresh type, refresh
            // time, starUp, describe.
            i = 0;
            string[] strArray = row.ToArray();

            //跳过空行
            if (strArray.Length == 0)
                continue;

            // Rows whose first cell isn't an integer, such as a header row, are skipped.
            if (!int.TryParse(strArray[0], out key))
                continue;

            ActiveTaskInfo info = new ActiveTaskInfo();
            info.taskId = key;
            i++;
            // int.Parse throws on a short row or non-numeric cell, which stops the load partway
            // with earlier rows kept.
            info.taskType = int.Parse(strArray[i]);
            i++;
            info.taskStep = int.Parse(strArray[i]);
            i++;
            info.taskItem = int.Parse(strArray[i]);
            i++;
            info.taskNum = int.Parse(strArray[i]);
            i++;
            info.taskGem = int.Parse(strArray[i]);
            i++;
            info.taskGold = int.Parse(strArray[i]);
            i++;
            info.taskRefeshType = int.Parse(strArray[i]);
            i++;
            info.taskRefeshTime = int.Parse(strArray[i]);
            i++;
            info.starUp = int.Parse(strArray[i]);
            i++;
            info.describe = strArray[i];
            

            // Add throws on a repeated id; the catch logs it, so the first row with that id wins.
            try
            {
                m_Datas.Add(key, info);
            }
            catch (Exception)
            {
                Debug.LogError("nid = " + key);
            }
        }
    }

    public List<int> getAllTypes()
    {
        List<int> list = new List<int>();
        foreach (var data in m_Datas)
        {
            int type = data.Value.taskType;
            // For example, types 3 and 103 both count as 3; the list keeps first-seen order with
            // no duplicates.
            if (type > TW_GIFT_MAX_VAL)
                type -= TW_GIFT_MAX_VAL;
            if (!list.Contains(type))
                list.Add(type);
        }
        foreach (var type in list)
        {
            Debug.LogError(type);
        }
        Debug.Log(list.Count);
        return list;
    }

    public ActiveTaskInfo FindGoftById(int id)
    {
        ActiveTaskInfo data = null;
        // Returns null when the id is absent.
        m_Datas.TryGetValue(id, out data);
        return data;
    }

    /// <summary>
    /// 根据类型获得info
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<ActiveTaskInfo> FindGoftByType(int type)
    {
        List<ActiveTaskInfo> list = new List<ActiveTaskInfo>();
        foreach (var data in m_Datas)
        {
            int _type = data.Value.taskType;
            if (_type > TW_GIFT_MAX_VAL)
                _type -= TW_GIFT_MAX_VAL;
            // With the same folding, type 3 matches tasks of type 3 and 103.
            if (_type == type)
                list.Add(data.Value);
        }
        return list;
    }


    public static bool isWeekEnd()
    {
        DateTime now = DateTime.Now;
        // Monday through Saturday map to 1 through 6 and Sunday to 7, so 5 to 7 means Friday to
        // Sunday.
        int dayId = GetDayOfWeek(now.DayOfWeek);
        if (dayId >= 5 && dayId <= 7)
        {
            if (dayId == 5)
            {
                // Friday counts only from 12:00 local time.
                if (now.Hour >= 12)
                    return true;
            }
            else
                return true;
        }
        return false;
    }

    static int GetDayOfWeek(DayOfWeek dow)
    {
        if (dow == DayOfWeek.Sunday)
            return 7;
        return (int)dow;
    }

}
