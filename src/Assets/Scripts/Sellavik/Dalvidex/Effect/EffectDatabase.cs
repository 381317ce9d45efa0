/*
 * Caches the integer ids from the first column of the Effect CSV so FindLocalEffect can tell
 * whether an effect id needs a local resource file. Init loads once, later calls return early, and
 * until it succeeds every lookup is false.
 */
using UnityEngine;
using CSVHelper;




public class EffectDatabase
{    
    public static readonly EffectDatabase Instance = new EffectDatabase();

    private int[] m_DataHandler;
    private int m_nLine;

    public EffectDatabase()
    {
        m_DataHandler = null;
    }

    public void Init()
    {
        if (m_DataHandler != null)
        {
            return;
        }
               
        var rows = CsvHelper.ParseCSV("Effect");
        if (rows == null)
        {
            return;
        }
        // With 0 or 1 rows, nothing is stored and m_DataHandler stays null, so Init can run again.
        m_nLine = rows.Count;
        m_nLine -= 1;
        if (m_nLine <= 0)
        {
            return;
        }
        int index = 0 ;
        m_DataHandler = new int[m_nLine];
        // Slots are filled in order from non-empty rows until full. For example, 4 rows give 3
        // slots holding the first three non-empty rows, and an unparsable id leaves 0 in its slot.
        foreach (var row in rows)
        {           
            var strList = row.ToArray(); 
            if (strList.Length == 0)
            {                
                continue;
            }

            if (index >= m_nLine)
            {
                return;
            }
            int.TryParse(strList[0], out this.m_DataHandler[index]);
            index++;
        }
        rows.Clear();
        rows = null;
    }

    /**
    * 判断该ID是否需要查找本地对应的资源文件
    */
    public bool FindLocalEffect(int nID)
    {
        // Linear scan over m_nLine entries; when m_nLine is zero or negative, the loop never runs.
        for (int i = 0; i < m_nLine; i++)
        {
            if (m_DataHandler[i] == nID)
            {
                return true;
            }
        }

        return false;
    }
}
