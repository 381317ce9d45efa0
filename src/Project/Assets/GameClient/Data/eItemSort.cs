// Item sort as InvGameItem.GetItemSort returns it, for the backpack's sort order.
public enum eItemSort
{
    ePosStrength = 0,
}
