/*
 * Mail protocol constants: the operation code used for mail messages and, in Key, the parameter
 * keys of the sub-command and of the result.
 */
using UnityEngine;

public static class GameDefine
{
    //邮件操作 (E_OP_TYPE.OP_CODE_MAIL)
    public const byte c2gw_MailProcessMsg = (byte)E_OP_TYPE.OP_CODE_MAIL;

    public static class Key
    {
        //请求中的子命令
        public const byte OpCode = (byte)MAIL_VALUE_CODE.OP_CODE;
        //返回中的子命令
        public const byte OpResponseCode = (byte)MAIL_VALUE_CODE.OP_CODE;
        //返回结果
        public const byte OpResponseCode2 = (byte)MAIL_VALUE_CODE.RESULT;
    }
}
