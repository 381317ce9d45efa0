/// <summary>
/// Short role creation results: 1 is success and 2 to 4 are failures.
/// </summary>
public enum CREATEROLE_RETURN_CODE : short
{
    SUCCESS = 1,
    FAILED = 2,
    NAME_EXIST = 3,
    NAME_ILLEGAL = 4
}
