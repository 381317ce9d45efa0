/// <summary>
/// Byte login results, numbered 1 to 8 from LC_SUCCESS.
/// </summary>
public enum AuthResult : byte
{
    LC_SUCCESS = 1,
    LC_PASSWORD_ERROR = 2,
    LC_NO_ACCOUNT = 3,
    LC_RE_LOGIN = 4,
    LC_ACCOUNT_LOCK = 5,
    LC_ACCOUNT_FROZEN = 6,
    LC_DB_ERROR = 7,
    LC_VERSIONS_ERROR = 8,
}
