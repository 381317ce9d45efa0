/*
 * Drives a paged team-browsing screen. It asks the server for one page of teams, optionally
 * filtered by difficulty, pass and scene, stores the returned teams in TeamSystemManager and draws
 * them into up to three slots. SetShow resets everything through Init and starts a Net_GetList
 * every ten seconds; hiding the screen stops that timer. Each button sets a flag, grays its label
 * and schedules a method that clears the flag about a second later, so repeat clicks in that
 * window are ignored. Server replies arrive in Net_Receive_List, which updates paging, rebuilds
 * the slots, reports join errors and, for a looked-up room, checks that the story is unlocked
 * before asking to join.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// 组队列表界面
/// </summary>
public class GameUITeamSystem_List : MonoBehaviour
{
    /// <summary>
    /// Bounds every slot loop in Refresh, ButtonFocus and Net_Receive_List, so m_Team needs at
    /// least this many entries.
    /// </summary>
    public const int PAGE_TEAM_NUM = 3;//每页显示队伍数量
    public const int TEAM_PEOPLE_NUM = 4;//队伍成员数量
    /// <summary>
    /// How many difficulty labels are tried when turning a team's displayed difficulty text back
    /// into a number; SearchInit and the difficulty handler use a literal 4 instead.
    /// </summary>
    public const int DIFFICULTY_NUM = 4;//难度数量
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the component wakes and
    /// after it is destroyed.
    /// </summary>
    private static GameUITeamSystem_List mInstance;
    public GameObject m_RootUI;
    /// <summary>
    /// Stays -1 until a difficulty entry is matched, then holds 1 to 4; the pass handler passes it
    /// to GetSceneList.
    /// </summary>
    int m_difficulty;
    public UILabel l_Search;
    /// <summary>
    /// Each isXxxClick flag is true while its button is locked, from the click until its
    /// StopSomeTime method runs.
    /// </summary>
    bool isSearchClick;
    public UILabel l_Refresh;
    bool isRefreshClick;
    public UILabel l_ShowWait;
    bool isShowWaitClick;
    public UILabel l_QuickJoin;
    bool isQuickJoinClick;
    public UILabel m_Page;
    public GameObject[] m_Team;
    public UILabel m_Wait;
    public UIPopupList m_DifficultyPopup;
    public UIPopupList m_PassPopup;
    public UIPopupList m_SencePopup;
    public UILabel m_RoomID;
    public UILabel m_pleaseInput;
    /// <summary>
    /// Both page values start at 1 in Init; the server can overwrite them through response keys 3
    /// and 2, and Refresh shows them as "current / total".
    /// </summary>
    int m_CurPage;//当前页
    int m_AllPage;//总页数
    bool m_ShowWait;//显示等待显示
    /// <summary>
    /// Only when this is true does Net_GetList copy the popup selections into the request.
    /// </summary>
    bool m_IsSearch;//是否是搜索条件
    public static GameUITeamSystem_List Instance
    {
        get
        {
            return mInstance;
        }
    }
    void Awake()
    {
        mInstance = this;
    }
    void Start()
    {
        m_pleaseInput.text = GameConfig.GetString("PleaseInput");
    }
    void OnDestroy()
    {
        mInstance = null;
    }
    /// <summary>
    /// Hiding always cancels the timer, even if the root is already hidden. Init and the timer
    /// start only on a real hidden-to-shown change, so calling SetShow(true) twice does not stack
    /// timers. The zero delay requests the first page at once.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (!bValue)
        {
            CancelInvoke("AutoGetList");
        }
        if (m_RootUI.activeSelf != bValue)
        {
            if (bValue)
            {
                Init();
                //自动刷新
                InvokeRepeating("AutoGetList", 0, 10.0f);
            }
            m_RootUI.SetActive(bValue);
        }
    }
    void AutoGetList()
    {
        Net_GetList();
    }
    /// <summary>
    /// Puts the screen back to its first-open state: placeholder filters, unlocked buttons, page 1
    /// of 1, no search, no stored teams. Refresh then hides all slots and writes "1 / 1".
    /// </summary>
    void Init()
    {
        SearchInit();
        l_Refresh.color = Color.white;
        isRefreshClick = false;
        l_Search.color = Color.white;
        isSearchClick = false;
        l_ShowWait.color = Color.white;
        isShowWaitClick = false;
        s_Up.color = Color.white;
        isUpClick = false;
        s_Down.color = Color.white;
        isDownClick = false;
        m_CurPage = 1;
        m_AllPage = 1;
        m_RoomID.text = GameConfig.GetString("PleaseInput");
        m_ShowWait = false;
        SetWait();
        m_IsSearch = false;
        TeamSystemManager.Instance.DeleteAll();
        Refresh();
    }
    /// <summary>
    /// The difficulty popup gets the placeholder plus four entries, each made of a color prefix, a
    /// localized name and the "[-]" closing tag. For i = 0 the key is "DIFFICULT1001" and the entry
    /// stands for difficulty 1. The difficulty handler, ButtonAddTeam and Net_Receive_List rebuild
    /// these same strings to match text back to a number.
    /// </summary>
    void SearchInit()
    {
        //难度
        m_DifficultyPopup.items.Clear();
        m_DifficultyPopup.items.Add(GameConfig.GetString("PleaseChoose"));
        for (int i = 0; i < 4; i++)
        {
            m_DifficultyPopup.items.Add(Tools.GetColorByDifficulty(i + 1) + GameConfig.GetString("DIFFICULT" + (1000 + (i + 1))) + "[-]");
        }
        // Index 0 is the placeholder, and both ButtonSearch and Net_GetList read it as "no
        // filter".
        m_DifficultyPopup.selection = m_DifficultyPopup.items[0];
        //关卡
        m_PassPopup.items.Clear();
        m_PassPopup.items.Add(GameConfig.GetString("PleaseChoose"));
        m_PassPopup.selection = m_PassPopup.items[0];
        //场景
        m_SencePopup.items.Clear();
        m_SencePopup.items.Add(GameConfig.GetString("PleaseChoose"));
        m_SencePopup.selection = m_SencePopup.items[0];
        m_difficulty = -1;
    }
    /// <summary>
    /// Finds the chosen difficulty by rebuilding each of the four labels and comparing them. Text
    /// that matches none leaves m_difficulty and both child popups unchanged.
    /// </summary>
    void onTeamSystem_List_Difficulty(string mValue)
    {
        if (mValue.Equals(GameConfig.GetString("PleaseChoose")))
        {
            m_PassPopup.items.Clear();
            m_PassPopup.items.Add(GameConfig.GetString("PleaseChoose"));
            m_PassPopup.selection = m_PassPopup.items[0];
            m_SencePopup.items.Clear();
            m_SencePopup.items.Add(GameConfig.GetString("PleaseChoose"));
            m_SencePopup.selection = m_SencePopup.items[0];
            return;
        }
        for (int i = 1; i <= 4; i++)
        {
            if (mValue.Equals(Tools.GetColorByDifficulty(i) + GameConfig.GetString("DIFFICULT" + (1000 + i)) + "[-]"))
            {
                m_difficulty = i;
                m_PassPopup.items.Clear();
                m_PassPopup.items.Add(GameConfig.GetString("PleaseChoose"));
                List<StoryModeBase> mList = GameConfig.Instance.StorymodeDB.GetPassList(i);
                // Works like a selection sort. The inner loop swaps in any later pass whose map
                // index is smaller, so mList[j] holds the smallest remaining index before its name
                // is added. Example: indices [3,1,2] become [1,3,2] at j=0, which adds 1, and then
                // [1,2,3] at j=1. Passes whose index is -1 are never swapped.
                for (int j = 0; j < mList.Count; j++)
                {
                    for (int k = j + 1; k < mList.Count; k++)
                    {
                        int index1 = GameConfig.Instance.MapDB.GetIndexByMapId(mList[j].mapID);
                        int index2 = GameConfig.Instance.MapDB.GetIndexByMapId(mList[k].mapID);
                        if (index1 != -1 && index2 != -1 && index2 < index1)
                        {
                            StoryModeBase tmp = mList[j];
                            mList[j] = mList[k];
                            mList[k] = tmp;
                        }
                    }
                    string s = GameConfig.Instance.MapDB.GetPassNameByMapId(mList[j].mapID);
                    // Passes with a null or empty name are left out, so the popup can list fewer
                    // entries than mList.
                    if (s != null && !s.Equals(string.Empty))
                    {
                        m_PassPopup.items.Add(s);
                    }
                }
                m_PassPopup.selection = m_PassPopup.items[0];
                m_SencePopup.items.Clear();
                m_SencePopup.items.Add(GameConfig.GetString("PleaseChoose"));
                m_SencePopup.selection = m_SencePopup.items[0];
                break;
            }
        }
    }
    /// <summary>
    /// Turns the pass name back into a map id and lists the scenes for that map at the difficulty
    /// picked earlier. A negative id leaves the scene popup as it was.
    /// </summary>
    void onTeamSystem_List_Pass(string mValue)
    {
        if (mValue.Equals(GameConfig.GetString("PleaseChoose")))
        {
            m_SencePopup.items.Clear();
            m_SencePopup.items.Add(GameConfig.GetString("PleaseChoose"));
            m_SencePopup.selection = m_SencePopup.items[0];
            return;
        }
        int mapId = GameConfig.Instance.MapDB.GetMapIdByPassName(mValue);
        if (mapId >= 0)
        {
            m_SencePopup.items.Clear();
            m_SencePopup.items.Add(GameConfig.GetString("PleaseChoose"));
            List<StoryModeBase> mList = GameConfig.Instance.StorymodeDB.GetSceneList(mapId, m_difficulty);
            foreach (StoryModeBase sm in mList)
            {
                m_SencePopup.items.Add(sm.storyTitle);
            }
            m_SencePopup.selection = m_SencePopup.items[0];
        }
    }
    void onTeamSystem_List_Sence(string mValue)
    {

    }
    /// <summary>
    /// Removes symbols from the typed room id. If nothing is left, the original text stays.
    /// </summary>
    void OnSubmit()
    {
        string filtered = NGUITools.StripSymbols(m_RoomID.text);
        if (!string.IsNullOrEmpty(filtered))
        {
            m_RoomID.text = filtered;
        }
    }
    //重置
    public void ButtonReset()
    {
        SearchInit();
        m_IsSearch = false;
    }
    //搜索
    public void ButtonSearch()
    {
        if (!isSearchClick)
        {
            isSearchClick = true;
            l_Search.color = Color.gray;
            // Search is on if any of the three popups has moved off its placeholder; otherwise the
            // request goes without filters.
            if (m_DifficultyPopup.selection != m_DifficultyPopup.items[0] || m_PassPopup.selection != m_PassPopup.items[0] || m_SencePopup.selection != m_SencePopup.items[0])
            {
                m_IsSearch = true;
            }
            else
            {
                m_IsSearch = false;
            }
            // Clearing and redrawing before the request empties the slots until the reply arrives.
            TeamSystemManager.Instance.DeleteAll();
            Refresh();
            Net_GetList();
            // SearchStopSomeTime cancels its own invoke, so it runs once and unlocks the button
            // after about one second.
            InvokeRepeating("SearchStopSomeTime", 1, 0);
        }
    }
    void SearchStopSomeTime()
    {
        isSearchClick = false;
        l_Search.color = Color.white;
        CancelInvoke("SearchStopSomeTime");
    }
    //刷新
    public void ButtonRefresh()
    {
        if (!isRefreshClick)
        {
            isRefreshClick = true;
            l_Refresh.color = Color.gray;
            TeamSystemManager.Instance.DeleteAll();
            Refresh();
            Net_GetList();
            InvokeRepeating("RefreshStopSomeTime", 1, 0);
        }
    }
    void RefreshStopSomeTime()
    {
        isRefreshClick = false;
        l_Refresh.color = Color.white;
        CancelInvoke("RefreshStopSomeTime");
    }
    //显示等待人数
    public void ButtonShowWait()
    {
        if (!isShowWaitClick)
        {
            isShowWaitClick = true;
            l_ShowWait.color = Color.gray;
            // Flips the show-waiting mode, relabels the toggle through SetWait and refetches the
            // page, which sends the new value under key 6.
            m_ShowWait = !m_ShowWait;
            SetWait();
            TeamSystemManager.Instance.DeleteAll();
            Refresh();
            Net_GetList();
            InvokeRepeating("ShowWaitStopSomeTime", 1, 0);
        }
    }
    void ShowWaitStopSomeTime()
    {
        isShowWaitClick = false;
        l_ShowWait.color = Color.white;
        CancelInvoke("ShowWaitStopSomeTime");
    }
    //快速进入
    public void ButtonQuickJoin()
    {
        // A player already in a team gets an error message and no request is sent. Text that is
        // not a number is ignored without a message. A valid number sends only a lookup
        // (Net_GetTeam). The actual join is sent from response key 11 once the story check passes.
        if (Hero.MyHero.GetHeroTeam() != null)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError7"), null);
            return;//自己有队伍不可以加入
        }
        int roomID = 0;
        if (int.TryParse(m_RoomID.text, out roomID))
        {
            if (!isQuickJoinClick)
            {
                isQuickJoinClick = true;
                l_QuickJoin.color = Color.gray;
                Net_GetTeam(roomID);
                InvokeRepeating("QuickJoinStopSomeTime", 1, 0);
            }
        }
    }
    void QuickJoinStopSomeTime()
    {
        isQuickJoinClick = false;
        l_QuickJoin.color = Color.white;
        CancelInvoke("QuickJoinStopSomeTime");
    }
    void SetWait()
    {
        if (m_ShowWait)
        {
            m_Wait.text = GameConfig.GetString("TeamSystemShowAll");
        }
        else
        {
            m_Wait.text = GameConfig.GetString("TeamSystemShowWait");
        }
    }
    //显示是否
    public bool IsShow()
    {
        if (m_RootUI != null)
        {
            return m_RootUI.activeSelf;
        }
        return false;
    }
    /// <summary>
    /// Draws manager slots 0 to 2. A slot with data is shown with that team and a slot without data
    /// is hidden. Every non-null m_Team entry must carry a TeamSystemOne component.
    /// </summary>
    void Refresh()
    {
        for (int i = 0; i < PAGE_TEAM_NUM; i++)
        {
            TeamSystemData data = TeamSystemManager.Instance.Get(i);
            if (data != null)
            {
                if (m_Team[i] != null)
                {
                    m_Team[i].GetComponent<TeamSystemOne>().SetShow(true, data);
                }
            }
            else
            {
                if (m_Team[i] != null)
                {
                    m_Team[i].GetComponent<TeamSystemOne>().SetShow(false, null);
                }
            }
        }
        m_Page.text = (m_CurPage + " / " + m_AllPage);
    }
    bool isUpClick;
    public UISprite s_Up;
    //上一页
    public void ButtonPageUp()
    {
        if (!isUpClick)
        {
            isUpClick = true;
            s_Up.color = Color.gray;
            m_CurPage--;
            if (m_CurPage < 1)
            {
                m_CurPage = 1;
            }
            TeamSystemManager.Instance.DeleteAll();
            Refresh();
            Net_GetList();
            InvokeRepeating("UpStopSomeTime", 1, 0);
        }
    }
    void UpStopSomeTime()
    {
        isUpClick = false;
        s_Up.color = Color.white;
        CancelInvoke("UpStopSomeTime");
    }
    bool isDownClick;
    public UISprite s_Down;
    //下一页
    public void ButtonPageDown()
    {
        if (!isDownClick)
        {
            isDownClick = true;
            s_Down.color = Color.gray;
            m_CurPage++;
            if (m_CurPage > m_AllPage)
            {
                m_CurPage = m_AllPage;
            }
            TeamSystemManager.Instance.DeleteAll();
            Refresh();
            Net_GetList();
            InvokeRepeating("DownStopSomeTime", 1, 0);
        }
    }
    void DownStopSomeTime()
    {
        isDownClick = false;
        s_Down.color = Color.white;
        CancelInvoke("DownStopSomeTime");
    }
    //点击显示聚焦
    public void ButtonFocus(int position)
    {
        if (position >= 0 && m_Team[position] != null)
        {
            if (!m_Team[position].GetComponent<TeamSystemOne>().m_FocusBg.gameObject.activeSelf)
            {
                for (int i = 0; i < PAGE_TEAM_NUM; i++)
                {
                    if (m_Team[i] != null)
                    {
                        m_Team[i].GetComponent<TeamSystemOne>().SetFocus(false);
                    }
                }
                m_Team[position].GetComponent<TeamSystemOne>().SetFocus(true);
            }
            else
            {
                ButtonAddTeam(position);//点击已获得焦点的项目加入队伍
            }
        }
    }
    /// <summary>
    /// Values compared with the byte that arrives under response key 9.
    /// </summary>
    public enum ERROR_ADDTEAM : byte
    {
        None = 0,
        Full = 0x01,            //满员
        NoRoom = 0x02,          //没有房间
        InTeam = 0x03,//在组队中
    }
    //加入队伍
    public void ButtonAddTeam(int position)
    {
        if (Hero.MyHero.GetHeroTeam() != null)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError7"), null);
            return;//自己有队伍不可以加入
        }
        int roomID = 0;
        int difficulty = -1;
        TeamSystemData data = TeamSystemManager.Instance.Get(position);
        if (data != null)
        {
            roomID = data.m_RoomId;
            for (int i = 0; i < DIFFICULTY_NUM; i++)
            {
                if (data.m_Difficulty.Equals(Tools.GetColorByDifficulty(i + 1) + GameConfig.GetString("DIFFICULT" + (1000 + (i + 1))) + "[-]"))
                {
                    difficulty = i + 1;
                    break;
                }
            }
            int storyId = GameConfig.Instance.StorymodeDB.GetStoryID(difficulty, data.m_Sence);
            if (!Hero.MyHero.GetStoryAvailable(storyId))
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError9"), null);
                return;//不可使用该关卡不可以加入
            }
        }
        if (roomID != 0)
        {
            GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("PleaseWait"));
            Net_AddTeam(roomID);
        }
    }
    /// <summary>
    /// Every request in this screen uses operation 155; the parameter key picks the action: 106
    /// joins, 108 looks up one room, and 101 with 100 fetches a list.
    /// </summary>
    public void Net_AddTeam(int roomID)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add(106, roomID);
        Game.Instance.SendToServer(155, sendParams, true);
    }
    public void Net_GetTeam(int roomID)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add(108, roomID);
        Game.Instance.SendToServer(155, sendParams, true);
    }
    /// <summary>
    /// Filters go in a nested dictionary under key 100: 2 for the difficulty text including its
    /// color tags, 3 for the pass name, 4 for the scene title and 6 for the show-waiting flag. The
    /// page number goes under key 101. Key 6 is sent even when no filter is active.
    /// </summary>
    public void Net_GetList()
    {
        Dictionary<byte, object> sendParams_1 = new Dictionary<byte, object>();
        if (m_IsSearch)
        {
            if (!m_DifficultyPopup.selection.Equals(m_DifficultyPopup.items[0]))
            {
                sendParams_1.Add(2, m_DifficultyPopup.selection);
            }
            if (!m_PassPopup.selection.Equals(m_PassPopup.items[0]))
            {
                sendParams_1.Add(3, m_PassPopup.selection);
            }
            if (!m_SencePopup.selection.Equals(m_SencePopup.items[0]))
            {
                sendParams_1.Add(4, m_SencePopup.selection);
            }
        }
        sendParams_1.Add(6, m_ShowWait);

        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add(101, m_CurPage);

        sendParams.Add(100, sendParams_1);
        Game.Instance.SendToServer(155, sendParams, true);
    }
    /// <summary>
    /// Handles every parameter of the reply in enumeration order. The casts expect int for keys 2
    /// and 3, byte for key 9, and nested Dictionary&lt;byte, object&gt; for keys 1 and 11.
    /// </summary>
    public void Net_Receive_List(OperationResponse operationResponse)
    {
        foreach (KeyValuePair<byte, object> kvsp in operationResponse.Parameters)
        {
            switch (kvsp.Key)
            {
                case 3:
                    if (kvsp.Value != null)
                    {
                        m_CurPage = (int)kvsp.Value;
                    }
                    break;
                case 2:
                    if (kvsp.Value != null)
                    {
                        m_AllPage = (int)kvsp.Value;
                    }
                    break;
                // Replaces the stored teams with the entries under byte keys 0 to 2 and skips any
                // team that is empty or has no players. Refresh also rewrites the page label, so
                // the label shows only the page values applied before key 1 is reached in the
                // loop.
                case 1:
                    GameUIMessageBox.HideWaitingBox();
                    TeamSystemManager.Instance.DeleteAll();
                    if (kvsp.Value != null && ((Dictionary<byte, object>)kvsp.Value).Count > 0)
                    {
                        Dictionary<byte, object> teams = (Dictionary<byte, object>)kvsp.Value;
                        for (int i = 0; i < PAGE_TEAM_NUM; i++)
                        {
                            if (teams.ContainsKey((byte)i))
                            {
                                Dictionary<byte, object> team = (Dictionary<byte, object>)teams[(byte)i];
                                if (team != null && team.Count > 0)
                                {
                                    TeamSystemData data = GameUITeamSystem.Instance.GetDataByDictionary(team);
                                    if (data != null && data.m_PlayerList.Count > 0)
                                    {
                                        TeamSystemManager.Instance.Add(data);
                                    }
                                }
                            }
                        }
                    }
                    Refresh();
                    break;
                // A byte that matches none of the three codes hides the waiting box and shows no
                // message.
                case 9:
                    GameUIMessageBox.HideWaitingBox();
                    if (kvsp.Value != null)
                    {
                        if ((byte)kvsp.Value == (byte)ERROR_ADDTEAM.Full)
                        {//队伍满
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError5"), null);
                        }
                        else if ((byte)kvsp.Value == (byte)ERROR_ADDTEAM.NoRoom)
                        {//没有这个队伍
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError8"), null);
                        }
                        else if ((byte)kvsp.Value == (byte)ERROR_ADDTEAM.InTeam)
                        {//处于组队状态
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError7"), null);
                        }
                    }
                    break;
                // Answers a quick-join lookup. It repeats the difficulty matching and story check
                // from ButtonAddTeam. The join request reuses the room id re-parsed from the input
                // field, not an id from the returned team. A null value means the room was not
                // found.
                case 11:
                    if (kvsp.Value != null)
                    {
                        TeamSystemData data_2 = GameUITeamSystem.Instance.GetDataByDictionary((Dictionary<byte, object>)kvsp.Value);
                        if (data_2 != null)
                        {
                            int difficulty = -1;
                            for (int i = 0; i < DIFFICULTY_NUM; i++)
                            {
                                if (data_2.m_Difficulty.Equals(Tools.GetColorByDifficulty(i + 1) + GameConfig.GetString("DIFFICULT" + (1000 + (i + 1))) + "[-]"))
                                {
                                    difficulty = i + 1;
                                    break;
                                }
                            }
                            int storyId = GameConfig.Instance.StorymodeDB.GetStoryID(difficulty, data_2.m_Sence);
                            if (!Hero.MyHero.GetStoryAvailable(storyId))
                            {
                                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError9"), null);
                            }
                            else
                            {
                                int roomID = 0;
                                if (int.TryParse(m_RoomID.text, out roomID))
                                {
                                    Net_AddTeam(roomID);
                                }
                            }
                        }
                    }
                    else
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError8"), null);
                    }
                    break;
                // Key 10 is accepted and ignored.
                case 10:
                    break;
            }
        }
    }
}
