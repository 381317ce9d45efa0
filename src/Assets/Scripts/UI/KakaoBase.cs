// KAKAO 好友 (SDK 好友列表中的一项)
public class KakaoBase
{
    public string nickname = string.Empty;
    public string imgUrl = string.Empty;
    public string kakaoID = string.Empty;
    public long brirovoID;
}
