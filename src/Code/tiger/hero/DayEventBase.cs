// One daily event of the "dayevent" table (DayEventDatabase).
public class DayEventBase
{
    public int ID;
}
