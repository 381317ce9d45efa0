/*
 * Loads teleporter doors, each leading from one map to another, and finds a chain of doors between
 * two maps. searchRoad starts with an empty path and hands it to searchMap, which treats doors as
 * edges and searches depth-first. The first complete path is published through the ref argument.
 * The door list is an instance field that every lookup reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSVHelper;

//--------------------------------
//传送门数据
//--------------------------------
public class TeleporterBase
{
    public int uid;
    public int atMapID;           //传送门所在场景的mapid
    public int targetMapID;  //传送门要去的场景的ID
    public string desc;      //传送门描述
    public bool isWildDoor;  //是否外场的传送门
    public int limitLevel;  //等级限制
}

//表数据
public class TeleporterDatabase : CsvLoader
{
    public List<TeleporterBase> m_list = new List<TeleporterBase>();

    public override string GetCsvFileName()
    {
        return "teleporterconfig";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        foreach (CsvRow row in rows)
        {
            string[] values = row.ToArray();
            int len = values.Length;
            if (len == 0)
                continue;
            else
            {

                TeleporterBase base2 = new TeleporterBase();

                // A non-numeric uid does not skip the row; the door keeps uid 0. isWildDoor is
                // true only for the cell "1".
                int.TryParse(values[0], out base2.uid);
                int.TryParse(values[1], out base2.atMapID);
                int.TryParse(values[2], out base2.targetMapID);
                base2.desc = values[3];
                base2.isWildDoor = values[4] =="1";
                int.TryParse(values[5], out base2.limitLevel);


                m_list.Add(base2);

            }
        }
        rows.Clear();
        rows = null;
    }

    //查找传送门
    public TeleporterBase FindByID(int uid)
    {
        foreach (TeleporterBase base2 in m_list)
        {
            if (base2.uid == uid)
            {
                return base2;
            }
        }

        return null;
    }

    //获取指定场景的传送门
    public List<TeleporterBase> GetTeleporterBySceneID(int nSceneID)
    {
        List<TeleporterBase> retData = new List<TeleporterBase>();

        foreach (TeleporterBase d in m_list)
        {
            if (d.atMapID == nSceneID)
            {
                retData.Add(d);
            }
        }

        return retData;
    }

    /// <summary>
    /// Returns an empty list when no chain of doors reaches the target map. The path is the first
    /// found in depth-first order, not necessarily the shortest.
    /// </summary>
    public List<TeleporterBase> searchRoad(int nCurMapID, int targetMapID)
    {
        List<TeleporterBase> tempList = new List<TeleporterBase>();
        List<TeleporterBase> resultList = new List<TeleporterBase>();
        searchMap(nCurMapID, targetMapID, tempList, ref resultList);

        return resultList;
    }

    public bool searchMap(int nCurMapID, int nTargetMapID, List<TeleporterBase> tempList, ref List<TeleporterBase> resultList)
    {
        List<TeleporterBase> tlist = GetTeleporterBySceneID(nCurMapID);
        foreach (TeleporterBase base2 in tlist)
        {
             if (tempList.Contains(base2))
                continue;
            if (nTargetMapID == base2.targetMapID)
            {
                tempList.Add(base2);
                resultList = tempList;
                return true;
            }

       

        }
        foreach (TeleporterBase base2 in tlist)
        {
            if (tempList.Contains(base2) || base2.targetMapID == nCurMapID)
                continue;

            // Skips doors that lead back to any map the path already left from, including the
            // start; this keeps the search from cycling.
            bool isSkip = false;
            foreach (TeleporterBase temp in tempList)
            {
                if (base2.targetMapID == temp.atMapID)
                {
                    isSkip = true;
                    break;
                }
            }
            if (isSkip)
                continue;

            // Each branch works on its own copy of the path, so a failed branch leaves no doors
            // behind for its siblings.
            List<TeleporterBase> newtempList = new List<TeleporterBase>(tempList);
              Debug.Log("try " + base2.targetMapID);
           
            newtempList.Add(base2);

            // Example: with doors A to B and B to C, A has no door to C. The search recurses into
            // B with path [A->B], finds B to C directly and returns [A->B, B->C].
            if (searchMap(base2.targetMapID, nTargetMapID, newtempList, ref resultList))
                return true;
        }
        return false;
     
    }
}
