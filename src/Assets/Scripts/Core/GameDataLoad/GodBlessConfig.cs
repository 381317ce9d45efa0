/*
 * Fills a fixed 4 by 36 grid from the CSV, one grid row for each CSV row whose first column parses
 * as an integer. Cells that fail to parse become 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSVHelper;

public class GodBlessConfig : CsvLoader
{
    public static int[,] m_GodBlessList = new int[4, 36];
    public override string GetCsvFileName()
    {
        return "GodBlessConfig";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if(rows == null)
        {
            return;
        }
		
		// Grid rows fill from index 0 on each load and only indexes 0 to 3 exist, so the file may
		// hold at most four valid rows, each with 36 columns. Rows that a shorter file doesn't
		// reach keep their earlier values.
		int iNum = 0;
        foreach(CsvRow row in rows)
        {
            string[] values = row.ToArray();

        	if(values.Length == 0)
            	continue;

			if(!Int32.TryParse(values[0], out m_GodBlessList[iNum, 0]))
			    continue;

			for(int i=1; i<36; i++)
			{
				if(!Int32.TryParse(values[i], out m_GodBlessList[iNum, i]))
				   m_GodBlessList[iNum, i] = 0;
			}	
			
			iNum++;
		}
	}
}
