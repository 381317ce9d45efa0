/*
 * Holds the KAKAO friend lists, cached game roles and CSP send and receive records in one
 * instance, created on first use. Friend lists arrive as XML and are parsed into KakaoBase rows.
 * After the game-player list loads, the ids that have no cached role are sent to KakaoMsgHandler
 * in one request. CanSendCSP limits sending per player, based on the newest send record.
 * InitKakaoData empties every list, the role map and the invite flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// KAKAO 好友与思念之潮 (CSP) 数据
public class KakaoManager
{
    private static KakaoManager m_Instance = null;
    /// <summary>
    /// Created on first access; InitKakaoData resets its data but does not replace the instance.
    /// </summary>
    public static KakaoManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new KakaoManager();
            }
            return m_Instance;
        }
    }

    // 未玩游戏的KAKAO好友 (邀请)
    public List<KakaoBase> m_lstKakaoFriend = new List<KakaoBase>();
    // 玩游戏的KAKAO好友 (发送CSP)
    public List<KakaoBase> m_lstGamePlayer = new List<KakaoBase>();
    // 玩游戏的KAKAO好友的角色信息
    public Dictionary<long, KakaoGameRoleBase> m_roleData = new Dictionary<long, KakaoGameRoleBase>();

    // CSP发送记录
    public List<KakaoCSPBase> m_lstCSPSendData = new List<KakaoCSPBase>();
    // CSP收到记录
    public List<KakaoCSPBase> m_lstCSPRecvData = new List<KakaoCSPBase>();

    // 已邀请的KAKAO好友
    public bool m_bRequestKakaoInvitedData = false;
    public List<string> m_lstKakaoInvited = new List<string>();
    // 已申请添加为KAKAO好友的游戏好友
    public List<long> m_lstInGameInvited = new List<long>();

    /// <summary>
    /// After this, the next LoadGamePlayerList asks for role info for every listed player again,
    /// because m_roleData is empty.
    /// </summary>
    public void InitKakaoData()
    {
        m_lstKakaoFriend.Clear();
        m_lstGamePlayer.Clear();
        m_roleData.Clear();
        m_lstCSPSendData.Clear();
        m_lstCSPRecvData.Clear();
        m_bRequestKakaoInvitedData = false;
        m_lstKakaoInvited.Clear();
        m_lstInGameInvited.Clear();
    }

    public void LoadFriendList(string strXML)
    {
        LoadList(strXML, m_lstKakaoFriend);
    }

    public void LoadGamePlayerList(string strXML)
    {
        // LoadList clears the list first, so each call replaces the players and does not merge
        // them.
        LoadList(strXML, m_lstGamePlayer);

        // 请求玩家的角色信息
        Hashtable htData = new Hashtable();
        // Keys are consecutive indices. For example, with players 1000, 1001 and 1002, where 1001
        // is already cached, the table is {0:1000, 1:1002}.
        int nIndex = 0;
        foreach (KakaoBase data in m_lstGamePlayer)
        {
            // A brirovoID that is listed twice and not yet cached is sent twice, because this loop
            // does not add to m_roleData.
            if (!m_roleData.ContainsKey(data.brirovoID))
            {
                htData[nIndex++] = data.brirovoID;
            }
        }
        // Nothing is sent when the list is empty or every role is already cached.
        if (htData.Count > 0)
        {
            KakaoMsgHandler.Instance.KakaoRequestPlayerInfo(htData);
        }
    }

    // <list><friend><nickname/><imgUrl/><kakaoID/><brirovoID/></friend>...</list>
    void LoadList(string strXML, List<KakaoBase> lst)
    {
        // Clearing before the checks means null, empty or malformed XML leaves an empty list, not
        // the old data.
        lst.Clear();
        if (string.IsNullOrEmpty(strXML))
            return;

        XmlDocument doc = new XmlDocument();
        try
        {
            doc.LoadXml(strXML);
        }
        catch (XmlException e)
        {
            Debug.Log("Kakao list xml error " + e.Message);
            return;
        }

        // Only direct children of the root element are read, and non-element nodes such as
        // whitespace or comments are skipped below.
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            if (node.NodeType != XmlNodeType.Element)
                continue;

            KakaoBase data = new KakaoBase();
            data.nickname = GetValue(node, "nickname");
            data.imgUrl = GetValue(node, "imgUrl");
            data.kakaoID = GetValue(node, "kakaoID");
            // TryParse sets 0 when the value is missing or not numeric, so such rows keep
            // brirovoID 0.
            long.TryParse(GetValue(node, "brirovoID"), out data.brirovoID);
            lst.Add(data);
        }
    }

    /// <summary>
    /// A child element wins over an attribute of the same name. For example, &lt;friend
    /// nickname="a"&gt;&lt;nickname&gt;b&lt;/nickname&gt;&lt;/friend&gt; gives "b". If neither
    /// exists, the result is an empty string.
    /// </summary>
    static string GetValue(XmlNode node, string name)
    {
        XmlNode child = node[name];
        if (child != null)
            return child.InnerText;

        XmlAttribute attr = node.Attributes[name];
        if (attr != null)
            return attr.Value;

        return string.Empty;
    }

    /// <summary>
    /// Returns null when no role is cached for that id.
    /// </summary>
    public KakaoGameRoleBase GetRoleByBriroVoID(long brirovoID)
    {
        KakaoGameRoleBase role = null;
        m_roleData.TryGetValue(brirovoID, out role);
        return role;
    }

    // 最近一次向该玩家发送CSP的记录
    public KakaoCSPBase GetCSPInfo(long brirovoID)
    {
        KakaoCSPBase info = null;
        foreach (KakaoCSPBase data in m_lstCSPSendData)
        {
            if (data.brirovoID != brirovoID)
                continue;
            // The strict > keeps the first record found when two have equal times. The result is
            // null if the player has no send record.
            if (info == null || data.dt > info.dt)
                info = data;
        }
        return info;
    }

    // 同一玩家2小时内只能发送一次
    public bool CanSendCSP(long brirovoID)
    {
        KakaoCSPBase info = GetCSPInfo(brirovoID);
        if (info == null)
            return true;
        // For example, if the last send was at 10:00, sending is allowed only once the local time
        // is later than 12:00.
        return info.dt.AddHours(2) < DateTime.Now;
    }

    // 领取后删除收到的CSP (KaKaoRecvCsp 以 UID 为序号)
    public void RemoveRecvCSP(int nIndex)
    {
        // Removes every received record whose UID equals nIndex, so duplicate UIDs all go.
        m_lstCSPRecvData.RemoveAll(data => data.UID == nIndex);
    }

    // 测试用: 模拟玩游戏的KAKAO好友
    public void TestGamePlayer()
    {
        // Replaces the list with fake players 1000 to 1002 and raises the list event. Unlike
        // LoadGamePlayerList, it asks for no role info.
        m_lstGamePlayer.Clear();
        for (int i = 0; i < 3; i++)
        {
            KakaoBase data = new KakaoBase();
            data.nickname = "TestPlayer" + i;
            data.kakaoID = "test_player_" + i;
            data.brirovoID = 1000 + i;
            m_lstGamePlayer.Add(data);
        }
        MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_GAMEPLAYERLIST);
    }

    // 测试用: 模拟KAKAO好友
    public void TestKakaoFriend()
    {
        // These fake friends keep brirovoID 0 and an empty imgUrl.
        m_lstKakaoFriend.Clear();
        for (int i = 0; i < 3; i++)
        {
            KakaoBase data = new KakaoBase();
            data.nickname = "TestFriend" + i;
            data.kakaoID = "test_friend_" + i;
            m_lstKakaoFriend.Add(data);
        }
        MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_FRIENDLIST);
    }
}
