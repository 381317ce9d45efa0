/*
 * Loads the moon-festival exchange table into one shared list through CSVHelper.CsvLoader. AllList
 * calls the loader's Init while the list is empty, so an empty table triggers Init again on every
 * read. LoadFromCSV rebuilds the list from the rows it is given and ignores a null row list.
 */
using System.Collections.Generic;

// The moon-festival gift exchanges (table "AwardsMoonFestivalConfig"), first row a header:
// ID, ExchangeItemsID, ExchangeItemsName, then up to three times ItemID, ItemCount, ItemName
// (an item id of 0 or an empty cell ends the list).
public class AwardsMoonFestivalConfigDB : CSVHelper.CsvLoader
{
    private List<AwardsMoonFestivalInfo> _AllList = new List<AwardsMoonFestivalInfo>();

    public static readonly AwardsMoonFestivalConfigDB Instance = new AwardsMoonFestivalConfigDB();

    public List<AwardsMoonFestivalInfo> AllList
    {
        get
        {
            if (_AllList.Count <= 0)
            {
                Init();
            }
            return _AllList;
        }
    }

    public override string GetCsvFileName()
    {
        return "AwardsMoonFestivalConfig";
    }

    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        if (rows == null)
        {
            return;
        }
        _AllList.Clear();
        foreach (CSVHelper.CsvRow row in rows)
        {
            string[] array = row.ToArray();
            int id;
            // Rows with fewer than three cells or a non-numeric first cell, such as the header,
            // are skipped.
            if (array.Length < 3 || !int.TryParse(array[0], out id))
            {
                continue;
            }
            AwardsMoonFestivalInfo info = new AwardsMoonFestivalInfo();
            info.ID = id;
            int.TryParse(array[1], out info.ExchangeItemsID);
            info.ExchangeItemsName = array[2];
            // Example: a row of 9 cells gives at most two items, starting at cells 3 and 6, since
            // a group needs all three of its cells.
            for (int i = 3; i + 2 < array.Length && info.ItemLst.Count < 3; i += 3)
            {
                AwardsMoonFestivalItemInfo item = new AwardsMoonFestivalItemInfo();
                if (!int.TryParse(array[i], out item.ItemIconID) || item.ItemIconID == 0)
                {
                    break;
                }
                // A bad count parses as 0, but the item is still added.
                int.TryParse(array[i + 1], out item.ItemCount);
                item.Name = array[i + 2];
                info.ItemLst.Add(item);
            }
            _AllList.Add(info);
        }
    }
}
