/// <summary>
/// Byte-backed friend operation codes and data field indices, plus an int enum of add-friend
/// results numbered 0 to 8.
/// </summary>
public enum FriendOPType : byte
{
    OP_GET_FRIENDLIST = 0,
    OP_ADD_FRIEND,
    OP_ADD_REPLY,
    OP_REMOVE_FRIEND,
    OP_FRIEND_CHAT,
    OP_FRIEND_ONLINE,
}

public enum IFLDDATA : byte
{
    OP_TYPE = 0,
    ROLE_ID,
    HTB_ADD_RESULT,
    NAME,
    /// <summary>
    /// ROLE_NAME_BY_ADD shares value 3 with NAME, so CONTEXT continues at 4 and EFP_PAGE_INDEX is
    /// 13. Formatting value 3 as text may give either name.
    /// </summary>
    ROLE_NAME_BY_ADD = NAME,
    CONTEXT,
    EFP_DATA,
    LEVEL,
    FRIEND_ONLINE,
    FRIEND_CLASS,
    EFP_AMOUNT,
    EFP_ROLETYPE,
    EFP_ROLELEVEL,
    EFP_ROLESEX,
    EFP_PAGE_INDEX,
    FRIEND_YUNYOYO_ID,
}

public enum FriendAdd_Result
{
    printSucc = 0,   // 已经发送对方，对方不在线
    printNotOnLine,       // 发送请求成功，对方在线
    confirmBox,    // 收到对方申请，查看
    SC_REQUEST_ACCEPT,        // 接受对方请求，成为好友
    SC_REQUEST_REFUSE,        // 拒绝对方请求
    printAnotherIsFriend,          // 对方好友已经满
    SC_REQUEST_RECEIVE,       // 自己好友已经满
    SC_REQUEST_BEDEL,         // 玩家proxy
    SC_REQUEST_NOTEXIST,      // 角色不存在,
};
