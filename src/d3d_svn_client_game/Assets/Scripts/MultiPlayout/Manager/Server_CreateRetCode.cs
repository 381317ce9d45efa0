// Return codes of a failed role creation (op 246), as in CREATEROLE_RETURN_CODE.
public enum Server_CreateRetCode
{
    Server_CreateUserName = 3,  // CREATEROLE_RETURN_CODE.NAME_EXIST
    Server_Illegal = 4,         // CREATEROLE_RETURN_CODE.NAME_ILLEGAL
}
