/// <summary>
/// Task IDs whose values equal the digits in their names, 899991 through 899996.
/// </summary>
public enum Enum_TaskID
{
    TaskID_899991 = 899991,
    TaskID_899992 = 899992,
    TaskID_899993 = 899993,
    TaskID_899994 = 899994,
    TaskID_899995 = 899995,
    TaskID_899996 = 899996,
};
