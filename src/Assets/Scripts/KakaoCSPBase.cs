/*
 * Plain record: two ids, a role name that starts empty, and a DateTime.
 */
using System;

// 思念之潮 (CSP) 收发记录
public class KakaoCSPBase
{
    public long brirovoID;
    public int UID;
    public string RoleName = string.Empty;
    public DateTime dt;
}
