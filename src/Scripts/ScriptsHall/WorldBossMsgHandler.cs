/*
 * Client state for the world boss event, held in a lazily created singleton. Requests go out as
 * WorldBoss operations; replies store the day count and open window or report join results. Damage
 * broadcasts rebuild a sorted ranking while on the boss map, and SelfDamage adds to it locally
 * between broadcasts; both push to DmgListPanal. DieBoss and Timeup end the game, which freezes
 * SelfDamage, kill every monster and offer a return. ClearData resets everything except the time
 * window.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ExitGames.Client.Photon;
using Welrovo.Util;
using GAMEAPI;
using Welrovo.FSM;

/// <summary>
/// One ranking entry. DmgValue is the sort key, and SelfDamage may raise it locally for the
/// player's own entry.
/// </summary>
public class RoleAndDmg
{
    public int RoleID;
    public int DmgValue;
    public int RoleType;
    public string PlayerName;
}

public class WorldBossMsgHandler
{
    /// <summary>
    /// Set from the data reply and incremented on a successful join. Any value above zero makes
    /// UIWorldBoss refuse to start.
    /// </summary>
    public int m_DayTimes = 0;
    public DateTime m_StartTime;
    public DateTime m_EndTime;
    /// <summary>
    /// True once a data reply has been parsed. While it is false, UIWorldBoss requests data and
    /// will not start.
    /// </summary>
    public bool m_bReceiveData = false;
    //排序后的数组
    public List<RoleAndDmg> m_SortDatas = new List<RoleAndDmg>();  
    //自己的伤害
    public int m_SelfDmg = 0;
    //游戏是否结束了
    private bool m_GameEnd = false;
    //是否是超时而结束
    private bool m_TimeUp = false;

    private static WorldBossMsgHandler m_Instance;

    public static WorldBossMsgHandler Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new WorldBossMsgHandler();
            }
            return m_Instance;
        }
    }    

    public void ClearData()
    {
        m_DayTimes = 0;
        m_bReceiveData = false;
        m_SortDatas.Clear();
        m_SelfDmg = 0;
        m_GameEnd = false;
        m_TimeUp = false;
    }

    public void ProcessOperationResponse(OperationResponse operationResponse)
    {
        // Every WorldBoss reply carries its sub-operation under ParameterCode.OpCode, and codes
        // with no case are ignored.
        byte optCode = (byte)operationResponse.Parameters[(byte)ParameterCode.OpCode];
        switch (optCode)
        {
            //请求世界BOSS信息
            case (byte)WorldBossOpCode.OpCode_RequestData:
                {
                    m_DayTimes = (int)operationResponse.Parameters[(byte)ParameterCode.DayTimes];
                    int nBeginHour = (int)operationResponse.Parameters[(byte)ParameterCode.BeginHour];
                    int nBeginMin = (int)operationResponse.Parameters[(byte)ParameterCode.BeginMin];
                    // Only hour and minute arrive, so each time is placed on today by offsetting
                    // the local clock. At 14:50 with a start of 20:00, diffmin is (20-14)*60+0-50
                    // = 310, giving 20:00. Seconds of now are kept, and an hour earlier than now
                    // yields a time earlier today.
                    int diffmin = (nBeginHour - DateTime.Now.Hour) * 60 + nBeginMin - DateTime.Now.Minute;
                    m_StartTime = DateTime.Now.AddMinutes(diffmin);
                    nBeginHour = (int)operationResponse.Parameters[(byte)ParameterCode.EndHour];
                    nBeginMin = (int)operationResponse.Parameters[(byte)ParameterCode.EndMin];
                    diffmin = (nBeginHour - DateTime.Now.Hour) * 60 + nBeginMin - DateTime.Now.Minute;
                    m_EndTime = DateTime.Now.AddMinutes(diffmin);                    
                    m_bReceiveData = true;

                    if (UIWorldBoss.Instance != null)
                    {
                        UIWorldBoss.Instance.DoRefresh();
                    }
                }
                break;

            //请求进入世界BOSS
            case (byte)WorldBossOpCode.OpCode_TryJoin:
                {
                    int nRet = (int)operationResponse.Parameters[(byte)ParameterCode.TryJoinRet];
                    // Only code 1 changes state. Codes outside 1 to 4 show the generic join
                    // failure text.
                    if (nRet == 1)  //成功
                    {
                        m_DayTimes++;
                        GameUIMessageBox.DoMessageBox(GameConfig.GetString("TXT_WB_JOINOK"), null, false);
                    }
                    else if (nRet == 2)  //未开放
                    {
                        GameUIMessageBox.DoMessageBox(GameConfig.GetString("TXT_WB_NOOPEN"), null, false);
                    }
                    else if (nRet == 3)  //进入已达最大次数    
                    {
                        GameUIMessageBox.DoMessageBox(GameConfig.GetString("TXT_WB_NOTIMES"), null, false);
                    }
                    else if (nRet == 4)  //时间已过
                    {
                        GameUIMessageBox.DoMessageBox(GameConfig.GetString("TXT_WB_END"), null, false);
                    }
                    else
                    {
                        GameUIMessageBox.DoMessageBox(GameConfig.GetString("UI_MP_JOINFAILED"), null, false);
                    }
                }
                break;
        }
    }

    public void ProcessEventData(EventData eventData)
    {
        switch (eventData.Code)
        {
            //广播伤害信息
            case (byte)WorldBossEventCode.EventCode_BroadDmg:
                {
                    if (Hero.MyHero.GetGameMapType() != (int)MapType.GM_WORLDBOSS)
                    {
                        return;
                    }

                    // Each broadcast replaces the whole list, so amounts SelfDamage added locally
                    // give way to the server values.
                    m_SortDatas.Clear();

                    //解析伤害列表
                    System.Collections.Hashtable DmgList = (System.Collections.Hashtable)eventData[(byte)ParameterCode.DmgList];
                    // Entries are nested Hashtables keyed by int-cast parameter codes, unlike the
                    // event's byte keys. A missing key or a different boxed type makes the cast
                    // throw.
                    if (DmgList.Count > 0)
                    {
                        foreach (object data in DmgList.Values)
                        {
                            System.Collections.Hashtable subData = (System.Collections.Hashtable)data;
                            RoleAndDmg item = new RoleAndDmg();
                            item.RoleID = (int)subData[(int)ParameterCode.DmgRoleID];
                            item.DmgValue = (int)subData[(int)ParameterCode.Dmg];
                            item.PlayerName = (string)subData[(int)ParameterCode.PlayerName];
                            item.RoleType = (int)subData[(int)ParameterCode.PlayerType];
                            m_SortDatas.Add(item);                            
                        }
                        m_SortDatas.Sort(SortByDmg);
                    }

                    //解析自己排名
                    System.Collections.Hashtable HashOrder = (System.Collections.Hashtable)eventData[(byte)ParameterCode.RoleOrder];
                    int nSelfOrder = -1;
                    // RoleOrder maps role IDs to ranks. nSelfOrder stays -1 when the player is
                    // absent, and it is passed on as it is.
                    foreach (int key in HashOrder.Keys)
                    {
                        if (key == Hero.MyHero.myRoleData.RoleID)
                        {
                            nSelfOrder = (int)HashOrder[key];
                            break;
                        }
                    }
                    
                    if (DmgListPanal.Instance != null)
                    {
                        DmgListPanal.Instance.UpdateData(m_SortDatas, nSelfOrder, m_SelfDmg);
                    }
                }
                break;

            default:
                break;
        }
    }    

    //请求世界BOSS列表
    public void RequestData()
    {                
        Dictionary<byte, object> parameter = new Dictionary<byte, object>();
        parameter.Add((byte)ParameterCode.OpCode, (byte)WorldBossOpCode.OpCode_RequestData);
        Game.Instance.SendToServer((byte)OperationCode.WorldBoss, parameter, true);
    }

    //请求进入世界boss
    public void RequestJoin()
    {
        Dictionary<byte, object> parameter = new Dictionary<byte, object>();
        parameter.Add((byte)ParameterCode.OpCode, (byte)WorldBossOpCode.OpCode_TryJoin);
        Game.Instance.SendToServer((byte)OperationCode.WorldBoss, parameter, true);        
    }

    bool ApplyEnterFuben(bool bYes)
    {
        if (bYes)
        {
            RequestJoin();
        }
        return true;
    }

    public void AskEnterFuben()
    { 
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("TXT_WB_JOIN"), new GameUIMessageBox.MsgBoxResultHandler(ApplyEnterFuben), false);
    }

    //boss死亡
    public void DieBoss(string sKiller)
    {
        // Setting m_GameEnd makes SelfDamage ignore further damage, and m_TimeUp records that the
        // boss died rather than time running out.
        m_GameEnd = true;
        m_TimeUp = false;
        //清空所有怪物
        List<int> monsterList = new List<int>();
        foreach (MonsterAI mai in MonsterAI.m_Monsters)
        {            
            monsterList.Add(mai.m_RoleData.RoleID);            
        }
        foreach (int nID in monsterList)
        {
            RoomObjectController.Instance.ImmediateDie(nID, 1);
        }
        // The killer's name fills the config text. A yes calls Game.ConfirmRoomReturn(true)
        // through BackPublic, and a no leaves the player in the room.
        GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("TXT_WB_BOSSDIE"), sKiller), new GameUIMessageBox.MsgBoxResultHandler(BackPublic), false);
    }

    //时间到
    public void Timeup()
    {
        // Same teardown as DieBoss, differing only in m_TimeUp and the message shown.
        m_GameEnd = true;
        m_TimeUp = true;

        //清空所有怪物
        List<int> monsterList = new List<int>();
        foreach (MonsterAI mai in MonsterAI.m_Monsters)
        {            
            monsterList.Add(mai.m_RoleData.RoleID);            
        }
        foreach (int nID in monsterList)
        {
            RoomObjectController.Instance.ImmediateDie(nID, 1);
        }
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("TXT_WB_TIMEUP"), new GameUIMessageBox.MsgBoxResultHandler(BackPublic), false);
    }

    public static int SortByDmg(RoleAndDmg data1, RoleAndDmg data2) 
    {
        // The arguments are compared in reverse so the sort is descending. With 300 and 500,
        // 500.CompareTo(300) is positive, so 500 comes first.
        return data2.DmgValue.CompareTo(data1.DmgValue);
    }   

    //自己吃到伤害    
    public void SelfDamage(int nValue)
    {        
        if (m_GameEnd)
        {
            return;
        }
        
        // The running total grows even when the player has no entry in the ranking.
        m_SelfDmg += nValue;

        //自己的伤害叠加到本地列表中
        int nSelfOrder = -1;
        // When the player is listed, the amount is added to that entry and the list is re-sorted,
        // so the rank moves before the next broadcast. With entries 500 (other) and 450 (self),
        // adding 100 makes self 550 at rank 0. Otherwise only UpdateSelf is called.
        if (m_SortDatas.Count > 0)
        {
            for (int i = 0; i < m_SortDatas.Count; i++)
            {
                if (m_SortDatas[i].RoleID == Hero.MyHero.myRoleData.RoleID)
                {
                    nSelfOrder = i;
                    break;
                }
            }
            if (nSelfOrder >= 0)
            {
                m_SortDatas[nSelfOrder].DmgValue = m_SortDatas[nSelfOrder].DmgValue + nValue;

                //排序
                m_SortDatas.Sort(SortByDmg);

                //重新找到排名
                for (int i = 0; i < m_SortDatas.Count; i++)
                {
                    if (m_SortDatas[i].RoleID == Hero.MyHero.myRoleData.RoleID)
                    {
                        nSelfOrder = i;
                        break;
                    }
                }
            }            
        }
        if (DmgListPanal.Instance != null)
        {
            if (nSelfOrder >= 0)
            {
                DmgListPanal.Instance.UpdateData(m_SortDatas, nSelfOrder, m_SelfDmg);
            }
            else
            {
                DmgListPanal.Instance.UpdateSelf(m_SelfDmg);
            }            
        }
    }

    bool BackPublic( bool bYes )
    {
        if(bYes)
            Game.Instance.ConfirmRoomReturn(true);

        return true;
    }
}
