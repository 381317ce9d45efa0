/*
 * Drives the create-team form: a title label and three cascading popups for difficulty, pass and
 * scene, each headed by a localized "please choose" entry. Choosing a difficulty refills the pass
 * popup with that difficulty's passes in map order. Choosing a pass refills the scene popup using
 * the remembered difficulty. ButtonCreat checks leadership, completeness, story availability and
 * sensitive words, then sends the record to the server. Net_Receive_Creat swaps to the team view
 * once the reply shows the player is in a system team.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// 创建组队界面
/// </summary>
public class GameUITeamSystem_Creat : MonoBehaviour
{
    private static GameUITeamSystem_Creat mInstance;
    public GameObject m_RootUI;
    public UILabel m_TeamTitle;
    public UIPopupList m_DifficultyPopup;
    public UIPopupList m_PassPopup;
    public UIPopupList m_SencePopup;
    public static GameUITeamSystem_Creat Instance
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
    void OnDestroy()
    {
        mInstance = null;
    }
    public void SetShow(bool bValue)
    {
        if (m_RootUI.activeSelf != bValue)
        {
            if (bValue)
            {
                Init();
            }
            m_RootUI.SetActive(bValue);
        }
    }
    void Init()
    {
        // Seeds the title with a randomly chosen localized default; the random suffix selects one
        // of the TeamSystemTitle keys.
        m_TeamTitle.text = GameConfig.GetString("TeamSystemTitle" + NGUITools.RandomRange(0, 4));
        SearchInit();
    }
    void SearchInit()
    {
        //难度
        m_DifficultyPopup.items.Clear();
        // Index 0 of every popup is the placeholder, and the rest of the form detects "nothing
        // chosen" by comparing against it. Difficulty entries are colour tag + localized name +
        // "[-]" for levels 1 to 4 (keys DIFFICULT1001 to DIFFICULT1004). The handlers and the list
        // panel rebuild this exact string to recover the level, so its format must stay in step
        // everywhere.
        m_DifficultyPopup.items.Add(GameConfig.GetString("PleaseChoose"));
        for (int i = 0; i < 4; i++)
        {
            m_DifficultyPopup.items.Add(Tools.GetColorByDifficulty(i + 1) + GameConfig.GetString("DIFFICULT" + (1000 + (i + 1))) + "[-]");
        }
        m_DifficultyPopup.selection = m_DifficultyPopup.items[0];
        //关卡
        m_PassPopup.items.Clear();
        m_PassPopup.items.Add(GameConfig.GetString("PleaseChoose"));
        m_PassPopup.selection = m_PassPopup.items[0];
        //场景
        m_SencePopup.items.Clear();
        m_SencePopup.items.Add(GameConfig.GetString("PleaseChoose"));
        m_SencePopup.selection = m_SencePopup.items[0];
        // -1 means no difficulty has been matched yet. The pass handler and ButtonCreat use
        // whatever value is here.
        m_difficulty = -1;
    }
    int m_difficulty;
    /// <summary>
    /// Receives the selected difficulty text. Picking the placeholder empties both dependent
    /// popups. An entry matching level i sets m_difficulty to i and rebuilds the passes. Text that
    /// matches no level changes nothing, and the previous m_difficulty stays.
    /// </summary>
    void onTeamSystem_Creat_Difficulty(string mValue)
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
                // Sorts in place while walking. For each j, any later entry with a smaller MapDB
                // index is swapped forward, so slot j holds the earliest remaining map before its
                // pass name is added. Entries whose index is -1 never swap. For example, indexes
                // [2,0,1] become [0,2,1] at j=0, then [0,1,2] at j=1.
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
                    // Passes with no name in MapDB are left out of the popup.
                    if (s != null && !s.Equals(string.Empty))
                    {
                        m_PassPopup.items.Add(s);
                    }
                }
                m_PassPopup.selection = m_PassPopup.items[0];
                // A new difficulty invalidates any scene choice, so the scene popup goes back to
                // its placeholder.
                m_SencePopup.items.Clear();
                m_SencePopup.items.Add(GameConfig.GetString("PleaseChoose"));
                m_SencePopup.selection = m_SencePopup.items[0];
                break;
            }
        }
    }
    void onTeamSystem_Creat_Pass(string mValue)
    {
        if (mValue.Equals(GameConfig.GetString("PleaseChoose")))
        {
            m_SencePopup.items.Clear();
            m_SencePopup.items.Add(GameConfig.GetString("PleaseChoose"));
            m_SencePopup.selection = m_SencePopup.items[0];
            return;
        }
        // Looks the pass up by its displayed name; a negative map id leaves the scene popup as it
        // was. Scenes are fetched for m_difficulty, so they follow the difficulty most recently
        // matched.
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
    void onTeamSystem_Creat_Sence(string mValue)
    {

    }
    void OnSubmit()
    {
        // Strips NGUI markup symbols from the typed title. If stripping leaves nothing, the
        // original text is kept.
        string filtered = NGUITools.StripSymbols(m_TeamTitle.text);
        if (!string.IsNullOrEmpty(filtered))
        {
            m_TeamTitle.text = filtered;
        }
    }
    //重置
    public void ButtonReset()
    {
        // Resets the popups and m_difficulty only; the typed title is kept.
        SearchInit();
    }
    //创建
    public void ButtonCreat()
    {
        // Checks run in this order, and each failure shows a message and stops: not the leader of
        // an existing team, an empty title or any popup at its placeholder, story unavailable for
        // the chosen difficulty and scene, and a title with filtered words. A player with no team
        // passes the first check.
        if (Hero.MyHero.GetHeroTeam() != null && !Hero.MyHero.GetHeroTeam().GetLeader().memberName.Equals(Hero.MyHero.myRoleData.RoleName))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError4"), null);
            return;//不是队长不可以修改组队信息
        }
        if (m_TeamTitle.text.Equals(string.Empty) || m_DifficultyPopup.selection.Equals(GameConfig.GetString("PleaseChoose")) || m_PassPopup.selection.Equals(GameConfig.GetString("PleaseChoose")) || m_SencePopup.selection.Equals(GameConfig.GetString("PleaseChoose")))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError1"), null);
            return;//信息不完整不可以创建
        }
        // The story id comes from m_difficulty and the scene title together, so the pair must
        // match what the popups show.
        int storyId = GameConfig.Instance.StorymodeDB.GetStoryID(m_difficulty, m_SencePopup.selection);
        if (!Hero.MyHero.GetStoryAvailable(storyId))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TeamSystemError6"), null);
            return;//不可使用该关卡不可以创建
        }
        // Any '*' in the filtered title rejects it.
        if (SensitiveWords.filter(m_TeamTitle.text, false).Contains("*"))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_SENSITITLE"), null);
            return;
        }
        TeamSystemData data = new TeamSystemData();
        data.m_Difficulty = m_DifficultyPopup.selection;
        data.m_Pass = m_PassPopup.selection;
        data.m_Sence = m_SencePopup.selection;
        // The stored title is the filtered text. The room id is left at its default.
        data.m_Title = SensitiveWords.filter(m_TeamTitle.text, false);
        GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("PleaseWait"));
        Net_CreatTeam(data);
    }
    public void Net_CreatTeam(TeamSystemData data)
    {
        // The five header fields go under key 102 of a request sent with operation code 155. The
        // list panel uses the same code for its list, join and lookup requests.
        Dictionary<byte, object> dictionary = GameUITeamSystem.Instance.GetDictionaryByData(data);
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add(102, dictionary);
        Game.Instance.SendToServer(155, sendParams, true);
    }
    public void Net_Receive_Creat(OperationResponse operationResponse)
    {
        // Iterates every parameter of the response, but only key 4 is acted on here.
        foreach (KeyValuePair<byte, object> kvsp in operationResponse.Parameters)
        {
            switch (kvsp.Key)
            {
                case 4:
                    // The switch needs the window visible and isInSystemTeam true. Net_Receive has
                    // already set that flag from the same response before calling this handler.
                    if (GameUITeamSystem.Instance.IsShow() && TeamSystemManager.Instance.isInSystemTeam)
                    {
                        GameUITeamSystem_Team.Instance.SetShow(true);
                        Instance.SetShow(false);
                        GameUITeamSystem_List.Instance.SetShow(false);
                    }
                    break;
            }
        }
    }
}
