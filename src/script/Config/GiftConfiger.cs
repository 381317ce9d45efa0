/*
 * Loads the gift table into a list of GiftBase records and finds one by GiftID. Each row needs
 * twelve integer columns: GiftID, gold, vipGold, exp and four reward and amount pairs. A row is
 * dropped if any of these fails to parse. ItemCount is not read from the table but counted from
 * the reward columns.
 */
using System.Collections.Generic;
using CSVHelper;

public class GiftBase
{
    public int GiftID;
    /// <summary>
    /// Number of reward slots whose reward id cell is not the text 0.
    /// </summary>
    public int ItemCount;
    public int gold;
    public int vipGold;
    public int exp;
    public int RewardOne;
    public int AmountOne;
    public int RewardTwo;
    public int AmountTwo;
    public int RewardThree;
    public int AmountThree;
    public int RewardFour;
    public int AmountFour;

}

public class GiftDatabase : CsvLoader
{
    private List<GiftBase> mDataList = new List<GiftBase>();
    public override string GetCsvFileName()
    {
        return "giftconfig";
    }
    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (null == rows)
        {
            return;
        }

        mDataList.Clear();

        foreach (CsvRow row in rows)
        {
            string[] values = row.ToArray();
            if (values.Length == 0)
            {
                continue;
            }

            GiftBase gift = new GiftBase();

            // A header row fails here and is skipped.
            if (int.TryParse(values[0], out gift.GiftID) == false)
            {
                continue;
            }
            if (int.TryParse(values[1], out gift.gold) == false)
            {
                continue;
            }
            if (int.TryParse(values[2], out gift.vipGold) == false)
            {
                continue;
            }
            if (int.TryParse(values[3], out gift.exp) == false)
            {
                continue;
            }
            if (int.TryParse(values[4], out gift.RewardOne) == false)
            {
                continue;
            }
            if (int.TryParse(values[5], out gift.AmountOne) == false)
            {
                continue;
            }
            if (int.TryParse(values[6], out gift.RewardTwo) == false)
            {
                continue;
            }
            if (int.TryParse(values[7], out gift.AmountTwo) == false)
            {
                continue;
            }
            if (int.TryParse(values[8], out gift.RewardThree) == false)
            {
                continue;
            }
            if (int.TryParse(values[9], out gift.AmountThree) == false)
            {
                continue;
            }
            if (int.TryParse(values[10], out gift.RewardFour) == false)
            {
                continue;
            }
            if (int.TryParse(values[11], out gift.AmountFour) == false)
            {
                continue;
            }

            gift.ItemCount = 0;
            // Even values of i pick values[4], [6], [8] and [10], the four reward id columns. For
            // cells 101, 0, 205, 0, ItemCount is 2. The comparison is on text, so a cell of 00
            // would still count.
            for (int i = 0; i < 8; i++)
            {
                if (i % 2 == 0 && values[i + 4] != "0")
                {
                    gift.ItemCount++;
                }
            }

            mDataList.Add(gift);
        }

        rows.Clear();
        rows = null;
    }

    /// <summary>
    /// Linear search that returns the first match in table order, or null.
    /// </summary>
    public GiftBase FindDataByID(int nID)
    {
        foreach (GiftBase data in mDataList)
        {
            if (data.GiftID == nID)
            {
                return data;
            }
        }

        return null;
    }
}
