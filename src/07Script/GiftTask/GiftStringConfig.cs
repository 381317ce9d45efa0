/*
 * Holds the gift task table in the static m_Datas dictionary, keyed by id. It also adds up to
 * three built-in entries with negative ids that have no table row. LoadFromCSV clears m_Datas
 * before refilling it, so AddExtraGift must run after it or its entries are lost. Each
 * GiftTaskInfo finds its panel object through UIGoftPanel by uiIndex, and fetches its active tasks
 * by tasktype on first use.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
using UnityEngine;

/// <summary>
/// 战士送礼界面得数据配表
/// </summary>
[Serializable]
public class GiftTaskInfo
{
    /// <summary>
    /// Looked up again on every read; null while no UIGoftPanel instance exists.
    /// </summary>
    public GameObject correspondingGo
    {
        get
        {
            if (UIGoftPanel.instance!=null)
            {
                return UIGoftPanel.instance.getGoPanel(uiIndex);
            }
            return null;
        }
    } 
    public int id ;
    public string time;
    public string content;
    public string notice;
    public string title;
    public string btnKey;
    public string describe;
    public int tasktype;
    public string cloneName = string.Empty;
    public string newContent;
    public int uiIndex;
    public GameObject btn_Go;
    private List<ActiveTaskInfo> m_activeTaskInfos;
    /// <summary>
    /// A null result from FindGoftByType is not cached, so the lookup runs again on the next read.
    /// </summary>
    public List<ActiveTaskInfo> activeTaskInfos
    {
        get
        {
            if (m_activeTaskInfos == null)//为null时构建一次缓存备用
            {
                m_activeTaskInfos = GameConfig.Instance.Activetaskconfiger.FindGoftByType(tasktype);
            }
            return m_activeTaskInfos;
        }
    }
}

public class GiftStringConfig : CsvLoader
{
    public static readonly Dictionary<int, GiftTaskInfo> m_Datas = new Dictionary<int, GiftTaskInfo>();
    public override string GetCsvFileName()
    {
        return "giftStringconfig";
    }
    public void AddExtraGift()
    {
        // The id -2 entry is added only when IsCodeAward is 1; the -1 and -3 entries are added on
        // every call.
        if (Hero.MyHero.IsCodeAward==1)
        {
            GiftTaskInfo exchange = new GiftTaskInfo();
            exchange.id = -2;
            exchange.uiIndex = 3;
            exchange.btnKey = GameConfig.GetString("ExchangeBagButton");
            exchange.cloneName = "ab";
            // Dictionary.Add throws on an existing key and the catch ignores it, so a second call
            // keeps the entries from the first.
            try
            {
                m_Datas.Add(exchange.id, exchange);
            }
            catch (Exception e)
            {
            }
        }
        GiftTaskInfo info = new GiftTaskInfo();
        info.id = -1;
        info.tasktype = -1;
        info.cloneName = "a";
        info.uiIndex = 4;
        info.btnKey = GameConfig.GetString("Btn_CumulativeRecharge");

        try
        {
            m_Datas.Add(info.id, info);
        }
        catch (Exception e)
        {
        }

        GiftTaskInfo exchange2 = new GiftTaskInfo();
        exchange2.id =-3;
        exchange2.uiIndex = 5;
        exchange2.cloneName = "an";
        exchange2.btnKey = GameConfig.GetString("Btn_LotteryScore");
        try
        {
            m_Datas.Add(exchange2.id, exchange2);
        }
        catch (Exception e)
        {
        }
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (null == rows)
        {
            return;
        }

        // m_Datas is static, so this reload replaces the data seen through every instance.
        m_Datas.Clear();

        int id = 0;
        int index = 0;
        foreach (CsvRow row in rows)
        {
            index = 0;

            string[] values = row.ToArray();
            if (values.Length == 0)
            {
                continue;
            }

            // Rows whose first cell is not an integer, such as a header, are skipped, and rows
            // with id 5 are never loaded.
            if (int.TryParse(values[0], out id) == false)
            {
                continue;
            }
            if (id == 5)
            {

                continue;
            }

            // Columns in order are id, title, time, content, notice, btnKey, describe, tasktype
            // and uiIndex. The row is skipped if either of the last two is not an integer.
            GiftTaskInfo ginfo = new GiftTaskInfo();
            ginfo.id = id;
            index++;
            ginfo.title =values[index];
            index++;
            ginfo.time = values[index];
            index++;
            ginfo.content = values[index];
            index++;

            // If the notice cell cannot be read, the id and column count are logged instead of the
            // exception propagating.
            try
            {
                ginfo.notice = values[index];
            }
            catch (Exception e)
            {
                Debug.Log(ginfo.id+"___"+values.Length);
            }
            index++;
            ginfo.btnKey = values[index];
            index++;
            ginfo.describe = values[index];
            index++;
            int tasktype = 0;
            if (int.TryParse(values[index], out tasktype) == false)
            {
                continue;
            }
            ginfo.tasktype = tasktype;
            
            index++;
            int uiindex = 0;
            if (int.TryParse(values[index], out uiindex) == false)
            {   
                continue;
            }
            ginfo.uiIndex = uiindex;

            // Add throws on a repeated id, which stops the rest of the load.
            m_Datas.Add(id, ginfo);
        }
    }
}
