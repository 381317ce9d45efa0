// KAKAO 好友在游戏中的角色
public class KakaoGameRoleBase
{
    public long brirovoID;
    public string RoleName = string.Empty;
    public int Level;
    /// <summary>
    /// Being a byte, it only holds values from 0 to 255.
    /// </summary>
    public byte RoleType;
    public int Value;
}
