// One item a moon-festival exchange asks for: the item, how many, and its shown name.
public class AwardsMoonFestivalItemInfo
{
    public int ItemIconID;
    public int ItemCount;
    public string Name;
}
