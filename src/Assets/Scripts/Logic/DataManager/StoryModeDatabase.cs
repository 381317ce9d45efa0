/*
 * Loads the storymode table into a static list of StoryModeBase rows and an instance list of
 * distinct map IDs, then answers lookups by scanning that row list in load order. LoadFromCSV
 * clears the row list but not the map ID list, so loading again on the same instance keeps earlier
 * map IDs. A row whose parsing throws is logged and left out, since it is only added once every
 * column has been read. Lookups return the first matching row, and return null, an empty string, 0
 * or an empty list when nothing matches.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
using UnityEngine;

/// <summary>
/// 原剧情基础数据
/// </summary>
public class StoryModeBase
{
    public int uid;
    public int mapID;
    public int gameMap;
    public int difficulty;
    public string storyTitle;
    public string storyDescription;
    public string storyLevel;
    public string storyIcon;
    public int stamina;
    public int damage;
    public int inflicted;
    public int time;
    public int combo;
    public int awardexp;
    public int awardgold;
    public int[] preconditions;
    public int gameLevel;
    public int storySectionID;
    public int vipGoldCost;
}
/// <summary>
/// 极限挑战基础数据
/// </summary>
public class SurvivalModeBase
{
    public int uid;
    public int storyid;
    public int awardindex;
    public int wave;
    public int awardexp;
    public int awardgold;
    public string awardItem;
}

public class StoryModeDatabase : CsvLoader
{
    /// <summary>
    /// Static, so all StoryModeDatabase instances share the same rows.
    /// </summary>
    public static List<StoryModeBase> m_StoryModeConfigs = new List<StoryModeBase>();

    /// <summary>
    /// Holds each map ID once, in first-seen order, taken only from rows whose difficulty is not
    /// 10.
    /// </summary>
    private List<int> m_mapStoryListConfigs = new List<int>();

    public List<StoryModeBase> StoryModeConfigs
    {
        get
        {
            return m_StoryModeConfigs;
        }
    }

    public List<int> MapStoryConfigs
    {
        get
        {
            return m_mapStoryListConfigs;
        }
    }

    public override string GetCsvFileName()
    {
        return "storymode";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        m_StoryModeConfigs.Clear();
        foreach (CsvRow row in rows)
        {
            string[] str_value = row.ToArray();

            if (str_value.Length == 0)
                continue;

            StoryModeBase info = new StoryModeBase();
            // Rows whose first column is not an integer, such as a header row, are skipped.
            if (!int.TryParse(str_value[0], out info.uid))
                continue;

            try
            {
                // A "0" cell leaves preconditions null. Otherwise it is a semicolon list, so
                // "1001;1002" becomes [1001, 1002], and a non-numeric entry throws into the catch
                // below.
                if (str_value[1] != "0")
                {
                    string[] preStr = str_value[1].Split(';');
                    info.preconditions = new int[preStr.Length];
                    for (int i = 0; i < preStr.Length; ++i)
                    {
                        info.preconditions[i] = int.Parse(preStr[i]);
                    }
                }


                int.TryParse(str_value[2], out info.mapID);
                int.TryParse(str_value[3], out info.gameMap);
                int.TryParse(str_value[4], out info.difficulty);
                info.storyTitle = str_value[5];
                // Turns the two-character sequence backslash-n from the sheet into a real line
                // break.
                info.storyDescription = str_value[6].Replace("\\n", "\n");
                info.storyLevel = str_value[7];
                int.TryParse(str_value[8], out info.damage);
                int.TryParse(str_value[9], out info.inflicted);
                int.TryParse(str_value[10], out info.time);
                int.TryParse(str_value[11], out info.combo);
                int.TryParse(str_value[12], out info.awardexp);
                int.TryParse(str_value[13], out info.awardgold);
                info.storyIcon = str_value[14];
                // Columns do not follow field order: stamina comes from column 15, after the icon
                // in column 14.
                int.TryParse(str_value[15], out info.stamina);
                int.TryParse(str_value[16], out info.gameLevel);
                int.TryParse(str_value[17], out info.storySectionID);
                int.TryParse(str_value[18], out info.vipGoldCost);

                // Reached only when all 19 columns exist and parsed without throwing, so a short
                // row is never added.
                m_StoryModeConfigs.Add(info);

                // Difficulty 10 rows stay in the row list but never contribute a map ID.
                if (info.difficulty == 10)
                {
                    continue;
                }
                if (!m_mapStoryListConfigs.Contains(info.mapID))
                    m_mapStoryListConfigs.Add(info.mapID);
            }
            catch (Exception ex)
            {
                // uid is already parsed at this point, so the log names the failing row.
                Debug.Log("storymode.csv err:"+info.uid + " " + ex.Message);
            }
        }
    }

    /// <summary>
    /// Despite the name, returns the rows themselves, in load order, for one map.
    /// </summary>
    public List<StoryModeBase> GetStoryIDsByID(int nSceneMapID)
    {
        List<StoryModeBase> list = new List<StoryModeBase>();
        foreach (StoryModeBase scene in m_StoryModeConfigs)
        {
            if (scene.mapID == nSceneMapID)
                list.Add(scene);
        }

        return list;
    }
    /// <summary>
    /// 根据mapid 和difficulty 查找List
    /// </summary>
    public List<StoryModeBase> GetSceneList( int nMapId,int nDifficulty)
    {
        List<StoryModeBase> list = new List<StoryModeBase>();
        foreach (StoryModeBase scene in m_StoryModeConfigs)
        {
            if (scene.mapID == nMapId && scene.difficulty == nDifficulty)
                list.Add(scene);
        }
        return list;
    }
    /// <summary>
    /// 根据difficulty 查找map List
    /// </summary>
    public List<StoryModeBase> GetPassList(int nDifficulty)
    {
        // Keeps the first row for each map at this difficulty. For example, difficulty 1 rows (map
        // 5, uid 1), (map 5, uid 2) and (map 7, uid 3) give uids 1 and 3.
        List<StoryModeBase> list = new List<StoryModeBase>();
        foreach (StoryModeBase scene in m_StoryModeConfigs)
        {
            if (scene.difficulty == nDifficulty)
            {
                bool find = false;
                foreach (StoryModeBase scenefind in list)
                {
                    if (scenefind.mapID == scene.mapID)
                    {
                        find = true;
                    }
                }
                if (!find)
                {
                    list.Add(scene);
                }
            }
        }
        return list;
    }
    public string GetStoryTitleByID(int uid)
    {
        foreach (StoryModeBase scene in m_StoryModeConfigs)
        {
            if (scene.uid == uid)
                return scene.storyTitle;
        }

        // Returned when no row has this uid.
        return string.Empty;
    }

    public StoryModeBase FindConfigByID(int uid)
    {
        foreach (StoryModeBase scene in m_StoryModeConfigs)
        {
            if (scene.uid == uid)
                return scene;
        }
        return null;
    }
    /// <summary>
    /// Returns 0 for an unknown uid, which looks the same as a row whose difficulty is 0.
    /// </summary>
    public int GetHardLevelByID(int uid)
    {
        foreach (StoryModeBase scene in m_StoryModeConfigs)
        {
            if (scene.uid == uid)
                return scene.difficulty;
        }

        return 0;
    }

    /// <summary>
    /// Returns 0 for an unknown uid, which looks the same as a row whose gameLevel is 0.
    /// </summary>
    public int GetGameLevelByID(int uid)
    {
        foreach (StoryModeBase scene in m_StoryModeConfigs)
        {
            if (scene.uid == uid)
                return scene.gameLevel;
        }

        return 0;
    }

    public int GetStoryID(int difficulty, string storyTitle)
    {
        foreach (StoryModeBase scene in m_StoryModeConfigs)
        {
            // The title must match exactly, and the first row in load order with this difficulty
            // wins.
            if (scene.difficulty == difficulty && scene.storyTitle.Equals(storyTitle))
                return scene.uid;
        }

        return 0;
    }
}
