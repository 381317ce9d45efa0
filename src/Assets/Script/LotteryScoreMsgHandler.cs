/*
 * Holds the client's ranking, daily action and wild state data, filled from server responses. A
 * lazily created single instance keeps that state in public fields that UI panels read. Requests
 * send a subtype byte under parameter key 0: codes 144 for ranking, gift and wild state, and 143
 * for the action list. ProcessOperationResponse and ProcessActionList switch on the same key 0 in
 * replies, rebuild the fields, then refresh whichever panels exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using System;
using Hashtable = System.Collections.Hashtable;

public class LotteryScoreMsgHandler
{
    private static LotteryScoreMsgHandler m_Instance = null;
    public static LotteryScoreMsgHandler Instance
    {
        get
        {
            // The instance is created on first access, and every caller shares its fields.
            if (m_Instance == null)
            {
                m_Instance = new LotteryScoreMsgHandler();
            }
            return m_Instance;
        }
    }

    public int m_MyScore = 0;
    public int m_MyLadder = 0;
    public int m_CurPage = 0;
    public int m_MaxPage = 0;
    public List<LotteryScoreLadderData> m_LadderDatas = new List<LotteryScoreLadderData>();

    //addtime 20130311 新增每日活动
    public List<DayActionActiveData> AllActions = new List<DayActionActiveData>();

    //addtime 20130311 活动监听内部处理新消息
    public bool m_WildActived = false;


    /// <summary>
    /// When true, the next action list response notifies ShowTipsXX once and then clears the flag.
    /// </summary>
    public bool m_FirstRequire = false;


    public void ProcessOperationResponse(OperationResponse operationResponse)
    {
        // A response without a subtype under key 0 is ignored.
        if (!operationResponse.Parameters.ContainsKey((byte)0))
        {
            return;
        }

        byte operationType = (byte)operationResponse.Parameters[(byte)0];
        switch (operationType)
        {
            case 1:
                // For a ranking page, key 1 is the current page, 2 is the score, 3 is the rank, 5
                // is the max page, and 4 is a Hashtable of rows keyed by rank.
                m_MyScore = (int)operationResponse.Parameters[(byte)2];
                m_MyLadder = (int)operationResponse.Parameters[(byte)3];
                m_CurPage = (int)operationResponse.Parameters[(byte)1];
                m_MaxPage = (int)operationResponse.Parameters[(byte)5];
                Hashtable array = (Hashtable)operationResponse.Parameters[(byte)4];
                // The list is cleared first, so it holds only the page just received.
                m_LadderDatas.Clear();
                foreach (int ladder in array.Keys)
                {
                    LotteryScoreLadderData data = new LotteryScoreLadderData();
                    data.m_Ladder = ladder;
                    Hashtable row = (Hashtable)(array[ladder]);
                    //玩家名 职业 等级 分数
                    data.m_RoleName = (string)row[(byte)0];
                    // Row keys are 0 name, 1 type, 2 level and 4 score; key 3 is not read.
                    data.m_RoleLevel = (int)row[(byte)2];
                    data.m_RoleType = (int)row[(byte)1];
                    data.m_Score = (int)row[(byte)4];
                    m_LadderDatas.Add(data);

                    Debug.Log(string.Format("ladder {0} name {1} score {2}", ladder, data.m_RoleName, data.m_Score));
                }
                if (m_LadderDatas.Count > 0)
                {
                    // Hashtable key order is not defined, so rows are sorted by rank afterwards.
                    m_LadderDatas.Sort(SortLadder);
                }
                if (UILotteryScore.Instance != null)
                {
                    UILotteryScore.Instance.RefreshShow();
                }
                break;

            case 3:
                int state = (int)operationResponse.Parameters[(byte)1];
                // Any state other than 1 counts as inactive.
                m_WildActived = (state == 1);
                if (ShowTipsXX.Instance != null) ShowTipsXX.Instance.OnActionWildMsg();
                break;
            default:
                break;
        }
    }

    public static int SortLadder(LotteryScoreLadderData a, LotteryScoreLadderData b)
    {
        // Sorts ascending by rank: ranks 3 and 1 give 2, a positive result, so rank 1 comes first.
        return a.m_Ladder - b.m_Ladder;
    }

    public void RequestPageList(int nPage)
    {
        Dictionary<byte, object> requestList = new Dictionary<byte, object>();
        // Subtype 1 under code 144 is answered by case 1 in ProcessOperationResponse.
        requestList.Add(0, (byte)1);
        requestList.Add(1, nPage);
        Game.Instance.SendToServer(144, requestList, true);
    }

    public void RequestTimingGiftTake()
    {
        // Nothing is sent if nFestivalData is 1 or the local hour falls outside start (inclusive)
        // to end (exclusive). With start 12 and end 14, 13:59 sends and 14:00 does not.
        if (Hero.MyHero.nFestivalData == 1 || System.DateTime.Now.Hour < Hero.MyHero.nFestivalStartHour || System.DateTime.Now.Hour >= Hero.MyHero.nFestivalEndHour)
        {
            return;
        }
        Dictionary<byte, object> requestGift = new Dictionary<byte, object>();
        requestGift.Add(0, (byte)2);
        Game.Instance.SendToServer(144, requestGift, true);
    }


    #region addtime
    /// <summary>
    /// 读取所有今日可进行活动
    /// </summary>
    public void RequestActionList()
    {
        Dictionary<byte, object> requestList = new Dictionary<byte, object>();
        // Subtype 1 under code 143 is answered by ProcessActionList.
        requestList.Add(0, (byte)1);
        Game.Instance.SendToServer(143, requestList, true);
    }

    /// <summary>
    /// 处理返回的活动列表
    /// </summary>
    /// <param name="operationResponse"></param>
    public void ProcessActionList(OperationResponse operationResponse)
    {
        if (!operationResponse.Parameters.ContainsKey((byte)0))
        {
            return;
        }

        byte type = (byte)operationResponse.Parameters[(byte)0];
        switch (type)
        {
            case 1:

                AllActions.Clear();

                // Rows sit under key 6 with keys 1 ID, 2 name, 3 and 4 start and end strings, and
                // 5 description. DateTime.Parse uses the current culture and throws
                // FormatException on a bad string.
                Hashtable array = (Hashtable)operationResponse.Parameters[(byte)6];
                foreach (object value in array.Values)
                {
                    Hashtable row = (Hashtable)value;

                    DayActionActiveData data = new DayActionActiveData();
                    data.m_ID = (int)row[(byte)1];
                    data.m_Name = (string)row[(byte)2];
                    data.m_TimeStart = DateTime.Parse((string)row[(byte)3]);
                    data.m_TimeEnd = DateTime.Parse((string)row[(byte)4]);
                    data.m_Desc = (string)row[(byte)5];

                    AllActions.Add(data);
                }
                if (AllActions.Count > 0)
                {
                    // Sorts descending by ID.
                    AllActions.Sort(SortActionByID);
                }

                // Panels refresh only after AllActions is fully rebuilt.
                if (UIActionLists.Instance != null) UIActionLists.Instance.RefreshShow();
                if (UIActivityPanel.instance != null) UIActivityPanel.instance.RefreshActionBtn();
                if (ShowTipsXX.Instance != null && m_FirstRequire)
                {
                    m_FirstRequire = false;
                    ShowTipsXX.Instance.OnActionListMsg();
                }

                break;
            default:
                break;
        }
    }
    public static int SortActionByID(DayActionActiveData a, DayActionActiveData b)
    {
        return (b.m_ID - a.m_ID); //从大到小排列
    }

    /// <summary>
    /// 判断某ID活动是否已在进行中
    /// </summary>
    /// <param name="nID"></param>
    /// <returns></returns>
    public bool HasActionActiving(int nID)
    {
        // Checks only whether the ID is in the list, not m_TimeStart or m_TimeEnd against the
        // clock.
        foreach (DayActionActiveData data in AllActions)
        {
            if (data.m_ID == nID)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region wild
    /// <summary>
    /// 外域请求
    /// </summary>
    public void RequestWildState()
    {
        Dictionary<byte, object> requestGift = new Dictionary<byte, object>();
        // Subtype 3 is answered by case 3 in ProcessOperationResponse, which sets m_WildActived.
        requestGift.Add(0, (byte)3);
        Game.Instance.SendToServer(144, requestGift, true);
    }
    #endregion
}
