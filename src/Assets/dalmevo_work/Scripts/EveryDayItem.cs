// One reward of the daily sign-in (and first-recharge) lists: the item and how many.
public class EveryDayItem
{
    public ItemBase item;
    public int num;
}
