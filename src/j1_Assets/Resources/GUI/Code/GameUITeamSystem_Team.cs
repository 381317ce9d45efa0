/*
 * Runs the panel for the team the player is in. Showing it clears every field, builds the Kick and
 * Leave captions, and sends a My request. The server reply reaches Net_Receive_Team, which
 * converts the returned dictionary into a TeamSystemData and passes it to Set. Set stores it in
 * TeamSystemManager.m_CurTeamInfo and redraws through Refresh. Refresh uses IsLeader to decide
 * whether the dismiss and invite controls show and which button each slot gets. Dismiss, quit and
 * kick each send an OP_TEAMSYSTEM request keyed by an eReqSysTeam code, and dissolution or quit
 * replies take the player back to the team list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameUITeamSystem_Team : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null while no panel exists.
    /// </summary>
    private static GameUITeamSystem_Team mInstance;
    public static GameUITeamSystem_Team Instance
    {
        get { return mInstance; }
    }

    public GameObject m_RootUI;
    public UILabel m_RoomId;
    public UILabel m_Title;
    public UILabel m_Difficulty;
    public UILabel m_Pass;
    public UILabel m_Sence;

    public UILabel[] m_UserName;
    public UISprite[] m_Face;
    public UISprite[] m_Profession;
    public UILabel[] m_GS;
    public UILabel[] m_Lv;
    public UISlicedSprite[] m_Button;
    public UILabel[] m_ButtonText;
    public UISprite[] m_Leader;

    public GameObject m_Invite;
    public GameObject m_Dismiss;

    public GameObject m_FriendPanel;
    public GameObject m_friendlistGrids;

    /// <summary>
    /// Caption per ButtonStyle index, filled in Init. Button compares the clicked caption against
    /// these to tell Kick from Leave.
    /// </summary>
    private string[] buttonStrings;
    /// <summary>
    /// Sprite per ButtonStyle index, set only for Kick (red) and Leave (blue).
    /// </summary>
    private string[] buttonImgStrings;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    #region UI状态设置
    /// <summary>
    /// Only a change in visibility does any work. Showing clears stale data and sends the team
    /// request before activating the root, so the panel shows blank until the reply arrives.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (m_RootUI.activeSelf != bValue)
        {
            if (bValue)
            {
                Init();
                Net_GetTeam();
            }
            m_RootUI.SetActive(bValue);
        }
    }
    public bool IsShow()
    {
        return m_RootUI.activeSelf;
    }

    private void Init()
    {
        m_RoomId.text = string.Empty;
        m_Title.text = string.Empty;
        m_Difficulty.text = string.Empty;
        m_Pass.text = string.Empty;
        m_Sence.text = string.Empty;

        for (int i = 0; i < 4; i++)
        {
            m_UserName[i].text = string.Empty;
            m_Face[i].gameObject.SetActive(false);
            m_Profession[i].gameObject.SetActive(false);
            m_GS[i].text = string.Empty;
            m_Lv[i].text = string.Empty;
            m_Leader[i].gameObject.SetActive(false);
        }

        m_Dismiss.SetActive(false);
        m_Invite.SetActive(false);
        m_FriendPanel.SetActive(false);

        // Captions come from the keys TeamSystemButton0 and TeamSystemButton1, matching Kick = 0
        // and Leave = 1.
        buttonStrings = new string[(int)ButtonStyle.Max];
        for (int i = 0; i < (int)ButtonStyle.Max; i++)
        {
            buttonStrings[i] = GameConfig.GetString("TeamSystemButton" + i.ToString());
        }

        buttonImgStrings = new string[(int)ButtonStyle.Max];
        buttonImgStrings[(int)ButtonStyle.Kick] = "sbuttonRed";
        buttonImgStrings[(int)ButtonStyle.Leave] = "sbuttonBlue";
    }
    #endregion

    /// <summary>
    /// Stores the team in the shared manager so IsLeader, Refresh and Button all read the same
    /// team, then redraws.
    /// </summary>
    public void Set(TeamSystemData mData)
    {
        TeamSystemManager.Instance.m_CurTeamInfo = mData;

        Refresh();
    }

    /// <summary>
    /// Finds the first slot whose name equals the hero's role name and returns that slot's leader
    /// flag. It returns false when there is no current team or no slot matches.
    /// </summary>
    bool IsLeader()
    {
        TeamSystemData CurTeamInfo = TeamSystemManager.Instance.m_CurTeamInfo;
        if (CurTeamInfo != null)
        {
            for (int i = 0; i < CurTeamInfo.m_PlayerList.Count; i++)
            {
                TeamPlayer player = CurTeamInfo.m_PlayerList[i];
                if (player != null && player.m_Name.Equals(Hero.MyHero.myRoleData.RoleName))
                {
                    if (player.m_IsLeader)
                        return true;
                    else
                        break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// With ButtonStyle.None only visibility changes. None is -1, which is no valid index into the
    /// caption and sprite arrays.
    /// </summary>
    void SetButton(int position, ButtonStyle mStyle, bool isVisible)
    {
        m_ButtonText[position].gameObject.SetActive(isVisible);
        m_Button[position].gameObject.SetActive(isVisible);
        if (mStyle != ButtonStyle.None)
        {
            m_ButtonText[position].text = buttonStrings[(int)mStyle];
            m_Button[position].spriteName = buttonImgStrings[(int)mStyle];
        }
    }

    public void Refresh()
    {
        TeamSystemData CurTeamInfo = TeamSystemManager.Instance.m_CurTeamInfo;
        // With no current team, the panel keeps whatever it showed last.
        if (CurTeamInfo == null)
            return;
        bool isLeader = IsLeader();
        if (isLeader)
        {
            m_Dismiss.SetActive(true);
            m_Invite.SetActive(true);
        }
        else
        {
            m_Dismiss.SetActive(false);
            m_Invite.SetActive(false);
        }

        m_RoomId.text = CurTeamInfo.m_RoomId.ToString();
        m_Title.text = CurTeamInfo.m_Title;
        m_Difficulty.text = CurTeamInfo.m_Difficulty;
        m_Sence.text = CurTeamInfo.m_Sence;
        m_Pass.text = CurTeamInfo.m_Pass;

        for (int i = 0; i < 4; i++)
        {
            TeamPlayer player = CurTeamInfo.m_PlayerList[i];
            if (player != null)
            {
                if (player.m_IsHave)
                {
                    m_UserName[i].text = player.m_Name;
                    m_Face[i].gameObject.SetActive(true);
                    m_Face[i].spriteName = GameConfig.GetFace(player.m_Role, player.m_Sex, player.m_FaceId);
                    m_Face[i].MakePixelPerfect();
                    m_Profession[i].gameObject.SetActive(true);
                    m_Profession[i].spriteName = Tools.GetRoleImgNameByStyle(player.m_Role);
                    m_Profession[i].MakePixelPerfect();
                    m_GS[i].text = "GS: " + player.m_Gs.ToString();
                    m_Lv[i].text = "LV: " + player.m_Lv.ToString();
                    if (player.m_IsLeader)
                    {
                        m_Leader[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        m_Leader[i].gameObject.SetActive(false);
                    }

                    // Example: the leader sees Leave on their own slot and Kick on each other
                    // occupied slot. A plain member sees Leave on their own slot and no button
                    // elsewhere.
                    if (isLeader)
                    {
                        if (Hero.MyHero.myRoleData.RoleName.Equals(player.m_Name))
                        {
                            SetButton(i, ButtonStyle.Leave, true);
                        }
                        else
                        {
                            SetButton(i, ButtonStyle.Kick, true);
                        }
                    }
                    else
                    {
                        if (Hero.MyHero.myRoleData.RoleName.Equals(player.m_Name))
                        {
                            SetButton(i, ButtonStyle.Leave, true);
                        }
                        else
                        {
                            SetButton(i, ButtonStyle.None,false);
                        }
                    }
                }
                else
                {
                    m_UserName[i].text = string.Empty;
                    m_Face[i].gameObject.SetActive(false);
                    m_Profession[i].gameObject.SetActive(false);
                    m_GS[i].text = string.Empty;
                    m_Lv[i].text = string.Empty;
                    m_Leader[i].gameObject.SetActive(false);
                    SetButton(i, ButtonStyle.None,false);
                }
            }
            else
            {
                m_UserName[i].text = string.Empty;
                m_Face[i].gameObject.SetActive(false);
                m_Profession[i].gameObject.SetActive(false);
                m_GS[i].text = string.Empty;
                m_Lv[i].text = string.Empty;
                m_Leader[i].gameObject.SetActive(false);
                SetButton(i, ButtonStyle.None,false);
            }
        }        
    }
    #region 点击button事件
    public void ButtonDismiss()
    {
        // The waiting box stays until a reply handler hides it. The dissolution reply hides it
        // only while both the team system window and this panel are showing.
        GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("PleaseWait"));
        Net_DismissTeam();
    }

    public void ButtonQuitTeam()
    {
        GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("PleaseWait"));
        Net_QuitTeam();
    }

    /// <summary>
    /// Opens the friend list and rebuilds its rows from the hero's current friends.
    /// </summary>
    public void ButtonInvite()
    {
        m_FriendPanel.SetActive(true);
        m_friendlistGrids.GetComponent<TeamSystemFriendGrids>().RefreshGrid();
    }

    /// <summary>
    /// Sends the slot's label text as the name to inspect. Unlike ButtonHead, it does not skip
    /// empty slots or the player's own name.
    /// </summary>
    public void ButtonLook(int position)
    {
        if (position >= 0 && m_UserName[position] != null)
        {
            Game.Instance.RequestRoleLook(m_UserName[position].text);
        }
    }
    /// <summary>
    /// Indexes buttonStrings and buttonImgStrings. Max is their length, and None marks a hidden
    /// button.
    /// </summary>
    private enum ButtonStyle 
    {
        None = -1,
        Kick = 0,
        Leave = 1,
        Max = 2,
    }
    /// <summary>
    /// The action is chosen by comparing caption text, so the Kick and Leave captions must differ.
    /// Kick re-checks leadership and that the slot is occupied, then looks up the member by
    /// displayed name to get the id the server needs.
    /// </summary>
    public void Button(int position)
    {
        string sText = m_ButtonText[position].text;
        if (sText.Equals(buttonStrings[(int)ButtonStyle.Kick]))
        {
            if (IsLeader() && !m_UserName[position].text.Equals(string.Empty))
            {
                TeamSystemData CurTeamInfo = TeamSystemManager.Instance.m_CurTeamInfo;
                if (CurTeamInfo != null)
                {
                    TeamPlayer player = CurTeamInfo.GetPlayer(m_UserName[position].text);
                    if (player != null)
                    {
                        Net_KickPerson(player.m_Id);
                    }
                }
            }
        }
        else if (sText.Equals(buttonStrings[(int)ButtonStyle.Leave]))
        {
            ButtonQuitTeam();
        }
    }
    /// <summary>
    /// Does nothing for an empty slot or the player's own slot.
    /// </summary>
    public void ButtonHead(int position)
    {
        string sName = m_UserName[position].text;
        if (!sName.Equals(string.Empty))
        {
            if (!sName.Equals(Hero.MyHero.myRoleData.RoleName))
            {
                Game.Instance.RequestRoleLook(sName);
            }
        }
    }
    #endregion

    #region network
    /// <summary>
    /// Each request is a one-entry dictionary keyed by its eReqSysTeam code, with 0 as the value
    /// when no argument is needed.
    /// </summary>
    public void Net_DismissTeam()
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add((byte)eReqSysTeam.Dismiss, 0);
        Game.Instance.SendToServer((int)E_OP_TYPE.OP_TEAMSYSTEM, dic, true);
    }

    public void Net_GetTeam()
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add((byte)eReqSysTeam.My, 0);
        Game.Instance.SendToServer((int)E_OP_TYPE.OP_TEAMSYSTEM, dic, true);
    }

    public void Net_KickPerson(int id)
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        // The value carries the member's m_Id, taken from the current team's slot.
        dic.Add((byte)eReqSysTeam.Kick, id);
        Game.Instance.SendToServer((int)E_OP_TYPE.OP_TEAMSYSTEM, dic, true);
    }

    public void Net_QuitTeam()
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add((byte)eReqSysTeam.Exit, 0);
        Game.Instance.SendToServer((int)E_OP_TYPE.OP_TEAMSYSTEM, dic, true);
    }

    /// <summary>
    /// Walks every parameter of the response and handles each recognised eSysTeam key. Unknown keys
    /// are ignored.
    /// </summary>
    public void Net_Receive_Team(ExitGames.Client.Photon.OperationResponse operationResponse)
    {
        Dictionary<byte, object>.Enumerator it = ((Dictionary<byte, object>)operationResponse.Parameters).GetEnumerator();
        while (it.MoveNext())
        {
            switch (it.Current.Key)
            {
                case (byte)eSysTeam.My://返回自己的队伍
                    GameUIMessageBox.HideWaitingBox();
                    // A null or empty team payload shows the TeamSystemError3 message instead of
                    // drawing.
                    if (it.Current.Value != null && ((Dictionary<byte, object>)it.Current.Value).Count > 0)
                    {
                        TeamSystemData mdata = GameUITeamSystem.Instance.GetDataByDictionary((Dictionary<byte, object>)it.Current.Value);
                        Set(mdata);
                    }
                    else
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError3"), null);
                    }
                    break;
                case (byte)eSysTeam.TeamisDissolution://队伍解散
                    if (it.Current.Value != null)
                    {
                        // Returns to the team list only while both the team system window and this
                        // panel are visible. Otherwise this event changes nothing.
                        if (GameUITeamSystem.Instance.IsShow() && IsShow())
                        {
                            GameUIMessageBox.HideWaitingBox();
                            GameUITeamSystem_Creat.Instance.SetShow(false);
                            GameUITeamSystem_List.Instance.SetShow(true);
                            Instance.SetShow(false);
                        }
                    }
                    break;
                case (byte)eSysTeam.QuitTeam://退出队伍
                    if (it.Current.Value != null)
                    {
                        if (GameUITeamSystem.Instance.IsShow() && IsShow())
                        {
                            GameUIMessageBox.HideWaitingBox();
                            GameUITeamSystem_Creat.Instance.SetShow(false);
                            GameUITeamSystem_List.Instance.SetShow(true);
                            Instance.SetShow(false);
                        }
                    }
                    break;
            }
        }
    }
    #endregion
}
