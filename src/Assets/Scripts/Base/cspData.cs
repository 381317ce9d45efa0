/*
 * Keeps a static list of cost rows read from cspconfig, each with a recover time and three level
 * costs, and finds a row by its recover time.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

public class CSPBase
{
	public int recoverTime;

	public int[] levelcost;

	public CSPBase()
	{
		// Allocated here so that LoadFromCSV can parse straight into levelcost[0..2].
		levelcost = new int[3];
	}
};

public class CSPDatabase : CsvLoader
{
	public static List<CSPBase> ms_CSPCost  = new List<CSPBase>();
	public override string GetCsvFileName()
	{
		return "cspconfig";
	}

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        ms_CSPCost.Clear();

        foreach (CsvRow row in rows)
        {
            string[] array = row.ToArray();
            if (array.Length == 0)
                continue;

            //make one instance per line
            CSPBase temp_CSPInst = new CSPBase();

            //parsing and skip the line if anything went wrong
            if (!int.TryParse(array[0], out temp_CSPInst.recoverTime) 
                || !int.TryParse(array[1], out temp_CSPInst.levelcost[0])
                || !int.TryParse(array[2], out temp_CSPInst.levelcost[1])
                || !int.TryParse(array[3], out temp_CSPInst.levelcost[2])
                )
            {
                // A row is dropped when any of its first four cells fails to parse.
                continue;
            }

            //add the line to the datatables
            ms_CSPCost.Add(temp_CSPInst);
        }

        //remove from memory
        rows.Clear();
        // Clear empties the list the caller passed in; setting the parameter to null changes only
        // this method's local copy.
        rows = null;
    }

	public CSPBase FindByRecoverTime(int nTimes)
	{
		// Scans in file order and returns the first match, or null if none matches.
		for( int ii = 0; ii < ms_CSPCost.Count; ++ii)
		{
			if(ms_CSPCost[ii].recoverTime == nTimes)
			{
				return ms_CSPCost[ii];
			}
		}
		return null;
	}


}
