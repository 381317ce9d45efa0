/*
 * Plain data holders for reward items, per-gift progress and an activity's time window, filled and
 * read by other classes.
 */
using System;

public class ItemInfo
{
    public int id;
    public int num;
}
public class GiftInfo
{
    public int id;
    public int phase;
    public bool isReceive;
    public bool isComplete;
}
public class GiftTime
{

    public int activeId;
    public DateTime startTime;
    public DateTime endTime;
    public bool isForever;
    public GiftTime()
    {
    }
}
