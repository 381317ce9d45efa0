/*
 * Maps each role slot to its VIP gold cost. Values come from the unlockrole CSV into a
 * per-instance dictionary that DicMap exposes directly.
 */
using System.Collections.Generic;
using CSVHelper;

//////////////////////////////////////////////////////////////////////////
//用于服务端的解锁角色格子

public class UnlockroleBase
{
    public int slot;
    public int nVipGold;
}

public class UnlockroleDatabase : CsvLoader
{
    private Dictionary<int, UnlockroleBase> m_dicMap = new Dictionary<int, UnlockroleBase>();
    public Dictionary<int, UnlockroleBase> DicMap { get { return m_dicMap; } }

    public override string GetCsvFileName()
    {
        return "unlockrole";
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

                UnlockroleBase info = new UnlockroleBase();
                // A non-numeric slot skips the row; an unparsable cost stays 0.
                if (!int.TryParse(values[0], out info.slot))
                    continue;

                int.TryParse(values[1], out info.nVipGold);

                // Slots must be unique, since Add throws on a repeat and stops the load.
                m_dicMap.Add(info.slot, info);

            }
        }

        rows.Clear();
        rows = null;
    }
}
