// Task types of the gift tasks (ActiveTaskInfo.taskType, compared as int).
// Values are those of the gift screens in GoftType where the names meet;
// FIRST_PAID is type 1 as ButtonPanelManger.DisplayBtn shows.
public static class GIFT_TASK_TYPE
{
    public const int FIRST_PAID = (int)GoftType.FirstPay;
    public const int PEIRCHER_GEM = (int)GoftType.Upgrade;
    public const int LEVEL = (int)GoftType.Level;
    public const int DAY_OF_LOGIN = (int)GoftType.DayLogin;
    public const int BUY_GEM = (int)GoftType.Pay;
    public const int WEEK_END = (int)GoftType.WeekEnd;
    public const int PAY_GEM = (int)GoftType.PayGem;
}
