/*
 * Loads the gamemapconfig CSV into a list of map records and looks maps up by id. GetCsvFileName
 * names the table, LoadFromCSV rebuilds the list from parsed rows, and FindByMapID and
 * AllGameMapList read that list.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

public class GameMapDatabase : CSVHelper.CsvLoader
{
    List<GameMapBase> mGameMapList = new List<GameMapBase>();

    #region IGTCSVLoader Members

    public override string GetCsvFileName()
    {
        return "gamemapconfig";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        // Null input returns before the clear, so the previously loaded maps stay.
        if (rows == null)
        {
            return;
        }

        mGameMapList.Clear();

        foreach(CSVHelper.CsvRow row in rows)
        {
            string[] items = row.ToArray();
            if(items.Length == 0)
                continue;
            GameMapBase gmaeMapBase = new GameMapBase();
          
            // Rows whose first field is not an integer, such as a header, are skipped, and every
            // kept row must have at least five fields. A non-numeric value in columns 1 to 4
            // leaves that field 0.
            if (!int.TryParse(items[0], out gmaeMapBase.MapID))
                continue;
            int.TryParse(items[1], out gmaeMapBase.MapType);
            int.TryParse(items[2], out gmaeMapBase.MaxPlayer);
            int.TryParse(items[3], out gmaeMapBase.RebornRegionID);
            int.TryParse(items[4], out gmaeMapBase.SceneID);
            mGameMapList.Add(gmaeMapBase);
        }

        // Empties the caller's row list once its data has been copied.
        rows.Clear();
        rows = null;
    }

    /// <summary>
    /// Linear scan: with duplicate ids the first row wins, and an unknown id returns null.
    /// </summary>
    public GameMapBase FindByMapID(int nMapID)
    {
        for (int i = 0; i < mGameMapList.Count; i++)
        {
            if (mGameMapList[i].MapID == nMapID)
            {
                return mGameMapList[i];
            }
        }

        return null;

    }


    /// <summary>
    /// Returns the live list, so changes made by callers alter the loaded data.
    /// </summary>
    public List<GameMapBase> AllGameMapList
    {
        get
        {
            return mGameMapList;
        }
    }
    #endregion
}
public class GameMapBase
{
    public int MapID;
    //地图id
    public int MapType;
    //地图类型
    public int MaxPlayer;
    //最大的玩家数量
    public int RebornRegionID;
    //重生区域id
    public int SceneID;
    //场景id
}
