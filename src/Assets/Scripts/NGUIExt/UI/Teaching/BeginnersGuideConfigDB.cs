/*
 * Parses the guide table into AllList, one HelpFlowInfo per row, behind a lazily built singleton
 * whose first access calls Init. Rows shorter than eight columns or with a non-numeric index are
 * dropped. Other numeric columns become 0 when they don't parse, and TipMessageID is kept as raw
 * text.
 */
using System;
using System.Collections.Generic;
using CSVHelper;

// Steps of the beginner guide (table "BeginnersGuideConfig"), one row a step:
// Index, FlowID, SequenceNumber, FlowUIID (EnumBtnID), EnumArrowType, TipMessageID (strings key), MaxFlow, MissionID.
public class BeginnersGuideConfigDB : CsvLoader
{
    private static BeginnersGuideConfigDB mInstance = null;

    public static BeginnersGuideConfigDB Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new BeginnersGuideConfigDB();
                // Init runs once, inside the first Instance access, before the instance is
                // returned.
                mInstance.Init();
            }
            return mInstance;
        }
    }

    public List<HelpFlowInfo> AllList = new List<HelpFlowInfo>();

    public override string GetCsvFileName()
    {
        return "BeginnersGuideConfig";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        // Cleared first, so a second load replaces the steps instead of appending to them.
        AllList.Clear();
        foreach (CsvRow row in rows)
        {
            string[] values = row.ToArray();
            if (values.Length < 8)
                continue;

            int index = 0;
            if (!Int32.TryParse(values[0], out index))
                continue;

            int flowID, sequenceNumber, flowUIID, arrowType, maxFlow, missionID;
            Int32.TryParse(values[1], out flowID);
            Int32.TryParse(values[2], out sequenceNumber);
            Int32.TryParse(values[3], out flowUIID);
            Int32.TryParse(values[4], out arrowType);
            Int32.TryParse(values[6], out maxFlow);
            Int32.TryParse(values[7], out missionID);

            HelpFlowInfo info = new HelpFlowInfo();
            info.Index = index;
            info.FlowID = flowID;
            info.SequenceNumber = sequenceNumber;
            info.FlowUIID = flowUIID;
            info.EnumArrowType = arrowType;
            info.TipMessageID = values[5];
            info.MaxFlow = maxFlow;
            info.MissionID = missionID;
            AllList.Add(info);
        }

        // Empties the caller's row list; setting the parameter to null affects only this method.
        rows.Clear();
        rows = null;
    }
}
