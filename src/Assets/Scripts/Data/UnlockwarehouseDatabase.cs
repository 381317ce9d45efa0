/*
 * Maps each warehouse slot to its unlock cost in gold and in VIP gold. Values come from the
 * unlockwarehouse CSV into a per-instance dictionary that DicMap exposes directly.
 */
using System.Collections.Generic;
using CSVHelper;

//////////////////////////////////////////////////////////////////////////
//用于客户端的解锁仓库格数配置

public class UnlockwarehouseBase
{
    public int slot;
    public int nGold;
    public int nVipGold;
}

public class UnlockwarehouseDatabase : CsvLoader
{
    private Dictionary<int, UnlockwarehouseBase> m_dicMap = new Dictionary<int, UnlockwarehouseBase>();
    public Dictionary<int, UnlockwarehouseBase> DicMap { get { return m_dicMap; } }

    public override string GetCsvFileName()
    {
        return "unlockwarehouse";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        m_dicMap.Clear();
        foreach (CsvRow row in rows)
        {
            string[] values = row.ToArray();
            int len = values.Length;
            if (len == 0)
                continue;
            else
            {
                UnlockwarehouseBase info = new UnlockwarehouseBase();
                // A non-numeric slot skips the row; unparsable costs stay 0.
                if (!int.TryParse(values[0], out info.slot))
                    continue;

                int.TryParse(values[1], out info.nGold);
                int.TryParse(values[2], out info.nVipGold);
                
                // Slots must be unique, since Add throws on a repeat and stops the load.
                m_dicMap.Add(info.slot, info);

            }
        }

        // Empties the caller's row list after parsing.
        rows.Clear();
        rows = null;
    }
}
