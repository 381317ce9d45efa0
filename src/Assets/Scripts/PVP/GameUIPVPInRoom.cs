/*
 * Shows the room screen for a free PVP match, with eight seat slots, a fight button, a room-name
 * label and a drug-use checkbox. Seat state lives in PosDatas, where each entry's m_nState is 0,
 * 2, or 1 with a player. The handlers PosChange, GetPlayerPosInfo, PlayerReady and ByteValueChange
 * update that list and the shared PVPMsgHandler.Instance.m_RoomPlayerDatas map, then refresh the
 * matching m_PlayerItems entry. Button handlers only send requests through PVPMsgHandler.
 * PosChange and NewPlayerEnter do nothing until SetShow(true) has sent the first room-info
 * request.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIPVPInRoom : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before this component wakes and
    /// after it is destroyed.
    /// </summary>
    private static GameUIPVPInRoom mInstance;
    public GameObject m_Root;
    public PVPRoomPlayerItem[] m_PlayerItems;
    public UILabel m_lblBtnFight;
    public UILabel m_lblRoomName;
    public string m_RoomName { get; set; }
    public int m_CreaterLevel { get; set; }

    /// <summary>
    /// Write-only: stores the value without touching the checkbox sprite, which changes on the next
    /// Refresh or RefreshUseDrugUI.
    /// </summary>
    public int Setting_UseDrug
    {
        set
        {
            m_UseDrug = value;
        }
    }

    List<PVPRoomPosData> m_PosDatas;
    /// <summary>
    /// Built on first use with m_MaxPosNum entries in state 0 and no player, so handlers that run
    /// before Start still find eight slots. Indices 0-3 form the first half and 4-7 the second.
    /// </summary>
    public List<PVPRoomPosData> PosDatas 
    {
        get 
        {
            if (m_PosDatas == null)
            {
                m_PosDatas = new List<PVPRoomPosData>();
                for (int i = 0; i < m_MaxPosNum; i++)
                {
                    PVPRoomPosData newdata = new PVPRoomPosData();
                    newdata.m_nState = 0;
                    newdata.m_PlayerData = null;
                    m_PosDatas.Add(newdata);
                }
            }
            return m_PosDatas; 
        }
    }

    /// <summary>
    /// Split into two halves of four; OnBtnChangeTeam uses 3 as the last index of the first half,
    /// which matches only while this is 8.
    /// </summary>
    private int m_MaxPosNum = 8;
    /// <summary>
    /// Set on the first SetShow(true); later shows do not request room info again.
    /// </summary>
    private bool m_FirstRequest = false;
    /// <summary>
    /// Time.time of the last accepted group change and ready request; each limits its button to one
    /// action per second.
    /// </summary>
    private float m_ChangeGroupTime = 0;
    private float m_DoReadyTime = 0;

    /// <summary>
    /// 1 shows the sprite checkbox_normal and any other value shows checkbox_selected.
    /// </summary>
    private int m_UseDrug = 1;
    private float m_SetUseDrugTime = 0;
    public UISprite m_SPUseDrug;

    private void Start()
    {
        m_Root.SetActive(false);
        if (m_PosDatas == null)
        {
            m_PosDatas = new List<PVPRoomPosData>();
            for (int i = 0; i < m_MaxPosNum;i++ )
            {
                PVPRoomPosData newdata = new PVPRoomPosData();
                newdata.m_nState = 0;
                newdata.m_PlayerData = null;
                m_PosDatas.Add(newdata);
            }
        }
    }

    private void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        mInstance = null;
    }

    public void SetShow(bool bShow)
    {
        // Acts only when visibility actually changes, so repeated SetShow(true) calls neither
        // request nor refresh again.
        if (m_Root.activeSelf != bShow)
        {
            m_Root.SetActive(bShow);
            if (bShow)
            {
                if (!m_FirstRequest)
                {
                    m_FirstRequest = true;
                    PVPMsgHandler.Instance.RequestFreeRaceRoomInfo();
                }
                Refresh();
            }
        }
    }

    public static GameUIPVPInRoom Instance
    {
        get
        {
            return mInstance;
        }
    }

    public void OnBtnHelp()
    {

    }

    public void OnBtnClose()
    {
        GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
    }

    /// <summary>
    /// Leader-only, and the action depends on the slot state. State 0 sends a close request, and
    /// state 1 kicks the seated player unless it is the local hero. Any other state sends an open
    /// request.
    /// </summary>
    public void OnBtnKick(int nIdx)
    {
        if(nIdx < 0 || nIdx >= m_MaxPosNum)
        {
            return;
        }

        if(Hero.MyHero.HeroLeader == 0)
        {
            return;
        }
        if(PosDatas[nIdx].m_nState == 0)
        {
            ///close
            PVPMsgHandler.Instance.RequestFreeRaceClose(nIdx);
        }
        else if(PosDatas[nIdx].m_nState == 1)
        {
            ///kick player
            if(PosDatas[nIdx].m_PlayerData == null)
            {
                return;
            }
            if(PosDatas[nIdx].m_PlayerData.RoleID == Hero.MyHero.myRoleData.RoleID)
            {
                return;

            }
            PVPMsgHandler.Instance.RequestFreeRaceKick(PosDatas[nIdx].m_PlayerData.RoleID,nIdx);
        }
        else 
        {
            ///open
            PVPMsgHandler.Instance.RequestFreeRaceOpen(nIdx);
        }
    }

    public void OnBtnStart()
    {
        if (PVPMsgHandler.Instance.m_MyPvpData == null)
        {
            return;
        }
        // Non-leaders toggle ready. Cancelling within one second of the last ready request shows
        // the too-fast box, and readying records the time. The flag sent is true when the hero is
        // not ready, so IsReady 0 sends true.
        if (Hero.MyHero.HeroLeader == 0)
        {
            if (PVPMsgHandler.Instance.m_MyPvpData.IsReady == 1)
            {
                if (Time.time - m_DoReadyTime < 1.0f)
                {
                    GameUIMessageBox.DoMessageOKBox( GameConfig.GetString("UI_BOX_PVP_TOOFAST"),null);
                    return;
                }
            }
            else
            {
                m_DoReadyTime = Time.time;
            }
            ///ready
            PVPMsgHandler.Instance.RequestFreeRaceReady(PVPMsgHandler.Instance.m_MyPvpData.IsReady == 0);
        }
        else
        {
            ///start game
            if (CheckCanStart())
            {
                PVPMsgHandler.Instance.RequestFreeRaceStartGame();
            }
        }
    }

    /// <summary>
    /// Slots in state 0 and 2 are skipped. State 1 marks its half (an index below Count/2 is group
    /// A) and, unless it is the local hero, must be ready or the not-all-ready box appears. Passes
    /// only when both halves hold a player, so players only in slots 1 and 2 fail with the
    /// double-group box.
    /// </summary>
    private bool CheckCanStart()
    {
        bool bGroupA = false;
        bool bGroupB = false;

        for (int i = 0; i < PosDatas.Count; i++)
        {
            if (PosDatas[i].m_nState == 2)
            {
                continue;
            }
            else if (PosDatas[i].m_nState == 1)
            {
                if (i < PosDatas.Count / 2)
                {
                    bGroupA = true;
                }
                else
                {
                    bGroupB = true;
                }
                if(PosDatas[i].m_PlayerData.RoleID == Hero.MyHero.myRoleData.RoleID)
                {
                    continue;
                }
                if (PosDatas[i].m_PlayerData.IsReady == 0)
                {
                    ///读取提示框 not all ready
                    GameUIMessageBox.DoMessageOKBox( GameConfig.GetString("UI_BOX_PVP_NOTALLREADY"),null);
                    return false;
                }
            }
        }

        if (!bGroupA || !bGroupB)
        {
            ///读取提示框 pls move one to another group
            GameUIMessageBox.DoMessageOKBox( GameConfig.GetString("UI_BOX_PVP_DOUBLEGROUP"),null);
            return false;
        }
        return true;
    }

    public void OnBtnChangeTeam()
    {

        // Tests the half the hero is not in: RolePosIdx 5 gives true, so CheckGroupFull checks
        // slots 0-3. The full check comes before the throttle and does not update
        // m_ChangeGroupTime.
        if (CheckGroupFull(PVPMsgHandler.Instance.m_MyPvpData.RolePosIdx > 3

            ))
        {
            GameUIMessageBox.DoMessageOKBox( GameConfig.GetString("UI_BOX_PVP_OTHERGROUPFULL"),null);
        }
        else
        {
            if (Time.time - m_ChangeGroupTime < 1.0f)
            {
                ///二次确认提示框 操作过于频繁
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_BOX_PVP_TOOFAST"), null);
                return;
            }
            m_ChangeGroupTime = Time.time;
            PVPMsgHandler.Instance.RequestFreeRaceChangeGroup();
        }
    }

    /// <summary>
    /// A half is full when none of its slots is in state 0, so seats in state 2 count as taken just
    /// like seated players.
    /// </summary>
    bool CheckGroupFull(bool bGroupA)
    {
        int nIndex = 0;
        if (bGroupA)
        {
            nIndex = 0;
        }
        else
        {
            nIndex = m_MaxPosNum / 2;
        }
        
        for (int i = nIndex; i < nIndex + m_MaxPosNum / 2; i++)
        {
            if (PosDatas[i].m_nState == 0)
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Redraws everything: room name, fight label, each item rebound to its PosDatas entry, then
    /// the checkbox.
    /// </summary>
    public void Refresh()
    {
        ///room name
        m_lblRoomName.text = string.Format(GameConfig.GetString("UI_FORMAT_ROOMNAME"), m_RoomName);
        RefreshFightBtnText();
        for (int i = 0; i < m_MaxPosNum; i++)
        {
            m_PlayerItems[i].m_PosData = PosDatas[i];
            m_PlayerItems[i].Refresh();
        }
        RefreshUseDrugUI();
    }

    public void RefreshFightBtnText()
    {
        // The leader always sees the start label. Others see ready or cancel-ready from their own
        // shared entry, and ready when they have no entry.
        if (Hero.MyHero.HeroLeader == 1)
        {
            m_lblBtnFight.text = GameConfig.GetString("UIMPSTARTGAME");
        }
        else
        {
            PVPRoomPlayerData Player = GetPlayerDataByID(Hero.MyHero.myRoleData.RoleID);
            if (Player != null)
            {
                if (Player.IsReady == 0)
                {
                    m_lblBtnFight.text = GameConfig.GetString("UI_MP_IMREADY");
                }
                else
                {
                    m_lblBtnFight.text = GameConfig.GetString("UI_MP_CANCELREADY");
                }
            }
            else
            {
                m_lblBtnFight.text = GameConfig.GetString("UI_MP_IMREADY");
            }
        }
    }

    PVPRoomPlayerData GetPlayerDataByID(int nID)
    {
        if (PVPMsgHandler.Instance.m_RoomPlayerDatas.ContainsKey(nID))
        {
            return PVPMsgHandler.Instance.m_RoomPlayerDatas[nID];
        }
        return null;
    }

    /// <summary>
    /// Refreshes the item at the player's RolePosIdx, not the loop position, so that index must
    /// match the slot; an unknown role changes nothing.
    /// </summary>
    public void PlayerReady(int nRole, int nReady)
    {
        foreach (PVPRoomPosData pos in PosDatas)
        {
            if (pos.m_PlayerData != null && pos.m_PlayerData.RoleID == nRole)
            {
                pos.m_PlayerData.IsReady = nReady;
                ///refresh pos didx
                m_PlayerItems[pos.m_PlayerData.RolePosIdx].Refresh();
                RefreshFightBtnText();
                break;
            }
        }
    }

    /// <summary>
    /// With nPos2 == -1 only slot nPos1 changes: nInfo1 -1 sets state 2, 0 sets state 0, and any
    /// other value is a role ID seated in state 1. Otherwise nInfo2 is the role moving from nPos1
    /// to nPos2, and nInfo1 must be 0.
    /// </summary>
    public void PosChange(int nPos1, int nInfo1, int nPos2, int nInfo2)
    {
        if (!m_FirstRequest)
        {
            return;
        }
        if (nPos1 < 0 || nPos1 >= m_MaxPosNum)
        {
            return;
        }
        if (nPos2 == -1)
        {
            if (nInfo1 == -1)
            {
                PosDatas[nPos1].m_nState = 2;
                PosDatas[nPos1].m_PlayerData = null;
            }
            else if (nInfo1 == 0)
            {
                PosDatas[nPos1].m_nState =0;
                PosDatas[nPos1].m_PlayerData = null;
            }
            else
            {
                // Builds fresh data from the room members with IsReady 0 and overwrites any shared
                // entry. If no member matches, the slot stays in state 1 with null player data.
                PosDatas[nPos1].m_nState = 1;
                PVPRoomPlayerData PlayerData = null;
                foreach (Player player in MultiplayManager.Instance.MembersInRoom)
                {
                    if (player.PlayerID == nInfo1)
                    {
                        PlayerData = new PVPRoomPlayerData();
                        PlayerData.RoleID = player.PlayerID;
                        PlayerData.RoleName = player.PlayerName;
                        PlayerData.RoleCharacter = player.RoleType;
                        PlayerData.RoleSex = player.myRoleData.Sex;
                        PlayerData.RoleFaceNum = player.myRoleData.FaceID;
                        PlayerData.RoleLV = player.myRoleData.Level;
                        PlayerData.RoleGS = player.EquipGS;
                        PlayerData.IsReady = 0;
                        PlayerData.IsLeader = player.IsLeader;
                        PlayerData.RolePosIdx = nPos1;
                        PVPMsgHandler.Instance.m_RoomPlayerDatas[PlayerData.RoleID] = PlayerData;
                        break;
                    }
                }
                if (PlayerData == null)
                {
                    UnityEngine.MonoBehaviour.print(" pvp error : new player pos but no player data " +nPos1);
                }
                PosDatas[nPos1].m_PlayerData = PlayerData;
            }
            m_PlayerItems[nPos1].m_PosData = PosDatas[nPos1];
            m_PlayerItems[nPos1].Refresh();
        }
        else
        {
            ///move player from pos1 to pos2
            PVPRoomPlayerData data = GetPlayerDataByID(nInfo2);
            if (data == null)
            {
                UnityEngine.MonoBehaviour.print(" pvp error : PosChange not found player" + nInfo2.ToString());
                return;
            }

            // The destination is written before the nInfo1 check, so a nonzero nInfo1 leaves the
            // player shown at nPos2 while nPos1 keeps its contents.
            data.RolePosIdx = nPos2;
            PosDatas[nPos2].m_nState = 1;
            PosDatas[nPos2].m_PlayerData = data;
            m_PlayerItems[nPos2].m_PosData = PosDatas[nPos2];
            m_PlayerItems[nPos2].Refresh();

            if (nInfo1 != 0)
            {
                UnityEngine.MonoBehaviour.print(" pvp error : source pos must 0 but get " + nInfo1.ToString());
                return;
            }
            PosDatas[nPos1].m_nState = 0;
            PosDatas[nPos1].m_PlayerData = null;
            m_PlayerItems[nPos1].m_PosData = PosDatas[nPos1];
            m_PlayerItems[nPos1].Refresh();
        }
    }

    /// <summary>
    /// Asks for the newcomer's seat only once the first room-info request has gone out.
    /// </summary>
    public void NewPlayerEnter(int nRoleID)
    {
        if (m_FirstRequest)
        {
            PVPMsgHandler.Instance.RequestFreeRacePlayerPos(nRoleID);
        }
    }
    /// <summary>
    /// A role already in the shared map gets its seat and ready flag updated. Otherwise a new entry
    /// is built from the room members, and a role found in neither place changes nothing.
    /// </summary>
    public void GetPlayerPosInfo(int nRoleId, int nPos,int nReady)
    {
        if (PVPMsgHandler.Instance.m_RoomPlayerDatas.ContainsKey(nRoleId))
        {
            PVPMsgHandler.Instance.m_RoomPlayerDatas[nRoleId].RolePosIdx = nPos;
            PVPMsgHandler.Instance.m_RoomPlayerDatas[nRoleId].IsReady = nReady;
            PosDatas[nPos].m_nState = 1;
            PosDatas[nPos].m_PlayerData = PVPMsgHandler.Instance.m_RoomPlayerDatas[nRoleId];
            m_PlayerItems[nPos].m_PosData = PosDatas[nPos];
            m_PlayerItems[nPos].Refresh();
        }
        else
        {
            PVPRoomPlayerData newData = null;
            foreach (Player player in MultiplayManager.Instance.MembersInRoom)
            {
                if (player.PlayerID == nRoleId)
                {
                    newData = new PVPRoomPlayerData();
                    newData.RoleID = player.PlayerID;
                    newData.RoleName = player.PlayerName;
                    newData.RoleCharacter = player.RoleType;
                    newData.RoleSex = player.myRoleData.Sex;
                    newData.RoleFaceNum = player.myRoleData.FaceID;
                    newData.RoleLV = player.myRoleData.Level;
                    newData.RoleGS = player.EquipGS;
                    newData.IsReady = nReady;
                    newData.IsLeader = player.IsLeader;
                    newData.RolePosIdx = nPos;
                    PVPMsgHandler.Instance.m_RoomPlayerDatas[newData.RoleID] = newData;
                    PosDatas[nPos].m_nState = 1;
                    PosDatas[nPos].m_PlayerData = newData;

                    m_PlayerItems[nPos].m_PosData = PosDatas[nPos];
                    m_PlayerItems[nPos].Refresh();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Only the drug setting is handled; other types are ignored.
    /// </summary>
    public void ByteValueChange(E_ROOMSET_TYPE etype, byte newValue)
    {
        switch (etype)
        {
            case E_ROOMSET_TYPE.ERT_USEDRUG:
                m_UseDrug = newValue;
                RefreshUseDrugUI();
            break;
        }
    }

    private void RefreshUseDrugUI()
    {
        if (m_Root.activeSelf)
        {
            if (m_SPUseDrug != null)
            {
                if (m_UseDrug == 1)
                {
                    m_SPUseDrug.spriteName = "checkbox_normal";
                }
                else
                {
                    m_SPUseDrug.spriteName = "checkbox_selected";
                }
            }
        }
    }

    /// <summary>
    /// Leader-only and limited to once per second. It sends the flipped value, so 1 sends 0 and
    /// anything else sends 1, and leaves m_UseDrug for ByteValueChange to set.
    /// </summary>
    public void OnBtnSetDrug()
    {
        if (Hero.MyHero.HeroLeader == 0)
        {
            return;
        }
        if (Time.time - m_SetUseDrugTime < 1.0f)
        {
            ///二次确认提示框 操作过于频繁
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_BOX_PVP_TOOFAST"), null);
            return;
        }
        m_SetUseDrugTime = Time.time;

        int nValue = m_UseDrug;
        nValue = nValue == 1 ? 0 : 1;
        PVPMsgHandler.Instance.RequestFreeRaceSetDrug(nValue);
    }
}
