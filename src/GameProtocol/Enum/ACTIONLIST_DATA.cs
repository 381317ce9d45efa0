/// <summary>
/// Byte keys for action list fields, with OP_CODE at key 0.
/// </summary>
internal enum ACTIONLIST_DATA : byte
{
    OP_CODE = 0,
    ACTION_ID = 1,
    ACTION_NAME = 2,
    ACTION_TIMEBEGIN = 3,
    ACTION_TIMEEND = 4,
    ACTION_CONTENT = 5,
    ACTION_LIST = 6,
}
