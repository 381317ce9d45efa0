/*
 * Loads action rows from the actionconfig CSV into ActionBase records and looks them up by ID.
 * LoadFromCSV replaces the whole list. FindActionByID scans that list linearly and returns the
 * first record with a matching ActionID, or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionBase
{
    public int ActionID;
    public int ActionType;
    public int CooldownID;
    public int CooldownTime;
    public string param1;
    public string param2;
    public string param3;
    public string param4;
}

public class ActionDatabase : CSVHelper.CsvLoader
{
    List<ActionBase> mActionList = new List<ActionBase>();

    public List<ActionBase> AllActions
    {
        get
        {
            return mActionList;
        }
    }

    public override string GetCsvFileName()
    {
        return "actionconfig";
    }

    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        if (rows == null)
            return;
        mActionList.Clear();
        foreach (var row in rows)
        {
            var fields = row.ToArray();

            if (fields.Length == 0)
                continue;

            ActionBase action = new ActionBase();
            // Rows whose first column is not an integer, such as a header line, are skipped. A
            // failed parse of columns 1 to 3 leaves that field at 0.
            if (!int.TryParse(fields[0], out action.ActionID))
                continue;

            int.TryParse(fields[1], out action.ActionType);
            int.TryParse(fields[2], out action.CooldownID);
            int.TryParse(fields[3], out action.CooldownTime);

            action.param1 = fields[4];
            action.param2 = fields[5];
            action.param3 = fields[6];
            action.param4 = fields[7];

            mActionList.Add(action);
        }

        // The caller's row list is emptied once loading is done.
        rows.Clear();
        rows = null;
    }

    public ActionBase FindActionByID(int actionID)
    {
        foreach (ActionBase action in mActionList)
        {
            if (action.ActionID == actionID)
            {
                return action;
            }
        }
        return null;
    }
}
