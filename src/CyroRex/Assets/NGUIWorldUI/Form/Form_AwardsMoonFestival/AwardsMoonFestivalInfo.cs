using System.Collections.Generic;

// One moon-festival gift exchange: the gift item given and up to three items asked for.
public class AwardsMoonFestivalInfo
{
    public int ID;
    public int ExchangeItemsID;
    public string ExchangeItemsName;
    public List<AwardsMoonFestivalItemInfo> ItemLst = new List<AwardsMoonFestivalItemInfo>();
}
