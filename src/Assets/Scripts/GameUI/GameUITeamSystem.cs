/*
 * Hosts the team-system window and coordinates its three sub-panels: the team list, the create
 * form and the current-team view. Showing the root picks the visible sub-panel from
 * TeamSystemManager's in-team flag, and hiding it hides all three. Server responses enter through
 * Net_Receive, which updates that flag and then passes the same response to each sub-panel's
 * handler in turn. It also converts team records between TeamSystemData and the byte-keyed
 * dictionaries exchanged with the server. At start it collects per-map story lists.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// 组队系统界面
/// </summary>
public class GameUITeamSystem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before this component wakes and
    /// after it is destroyed.
    /// </summary>
    private static GameUITeamSystem mInstance;
    public GameObject m_RootUI;
    public static GameUITeamSystem Instance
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
    /// <summary>
    /// Holds one list per MapDB.PassList entry that has scenes: the scenes for difficulty 1,
    /// followed by those for difficulty 4. The second argument of GetSceneList is the same one the
    /// create form passes as its chosen difficulty. Maps with no difficulty-1 scenes get no entry,
    /// so indexes here need not match PassList indexes.
    /// </summary>
    public List<List<StoryModeBase>> m_SenceAllInfo = new List<List<StoryModeBase>>();
    void Start()
    {
        // Hides the window and its sub-panels at start. SetShow acts only on a change, so this has
        // effect only when the root starts active.
        SetShow(false);
        int total = GameConfig.Instance.MapDB.PassList.Count;
        m_SenceAllInfo.Clear();
        List<StoryModeBase> mList = null;
        for (int i = 0; i < total; i++)
        {
            // The difficulty-1 scenes decide whether a map is kept at all. Difficulty-4 scenes are
            // appended only for maps that are kept.
            mList = GameConfig.Instance.StorymodeDB.GetSceneList(GameConfig.Instance.MapDB.PassList[i].uid, 1);
            if (mList != null && mList.Count > 0)
            {
                // Copied into a new list, so the stored list is separate from the one the database
                // returned.
                List<StoryModeBase> myList = new List<StoryModeBase>();
                for (int j = 0; j < mList.Count; j++)
                {
                    myList.Add(mList[j]);
                }
                mList = GameConfig.Instance.StorymodeDB.GetSceneList(GameConfig.Instance.MapDB.PassList[i].uid, 4);
                if (mList != null && mList.Count > 0)
                {
                    for (int j = 0; j < mList.Count; j++)
                    {
                        myList.Add(mList[j]);
                    }
                }
                m_SenceAllInfo.Add(myList);
            }
        }
    }
    void OnDestroy()
    {
        mInstance = null;
    }
    public void SetShow(bool bValue)
    {
        // Acts only when visibility actually changes, so repeated calls do not re-show sub-panels.
        // Re-showing the list panel would reinitialise it and restart its auto-refresh.
        if (m_RootUI.activeSelf != bValue)
        {
            if (bValue)
            {
                // Exactly one sub-panel is shown: the team view when the player is already in a
                // system team, otherwise the list. The create form always starts hidden and is
                // reached from elsewhere.
                if (TeamSystemManager.Instance.isInSystemTeam)
                {//在组队系统中
                    GameUITeamSystem_List.Instance.SetShow(false);
                    GameUITeamSystem_Creat.Instance.SetShow(false);
                    GameUITeamSystem_Team.Instance.SetShow(true);
                }
                else
                {//不在组队系统中
                    GameUITeamSystem_List.Instance.SetShow(true);
                    GameUITeamSystem_Creat.Instance.SetShow(false);
                    GameUITeamSystem_Team.Instance.SetShow(false);
                }
            }
            else
            {
                GameUITeamSystem_List.Instance.SetShow(false);
                GameUITeamSystem_Creat.Instance.SetShow(false);
                GameUITeamSystem_Team.Instance.SetShow(false);
            }
            // The root is toggled last, after every sub-panel has been set.
            m_RootUI.SetActive(bValue);
        }
    }
    public bool IsShow()
    {
        return m_RootUI.activeSelf;
    }
    /// <summary>
    /// Builds a TeamSystemData from a server team record. Keys 1 to 5 fill title, difficulty, pass,
    /// scene and room id, and key 0 holds the members keyed 0 to 3. Unknown keys are ignored, and a
    /// value of the wrong type makes its cast throw.
    /// </summary>
    public TeamSystemData GetDataByDictionary(Dictionary<byte, object> dictionary)
    {
        TeamSystemData data = new TeamSystemData();
        foreach (KeyValuePair<byte, object> kv in dictionary)
        {
            if (kv.Key == 2) { data.m_Difficulty = (string)kv.Value; }
            else if (kv.Key == 3) { data.m_Pass = (string)kv.Value; }
            else if (kv.Key == 5) { data.m_RoomId = (int)kv.Value; }
            else if (kv.Key == 4) { data.m_Sence = (string)kv.Value; }
            else if (kv.Key == 1) { data.m_Title = (string)kv.Value; }
            else if (kv.Key == 0)
            {
                Dictionary<byte, object> dicPlayers = (Dictionary<byte, object>)kv.Value;
                // A slot missing from the member dictionary leaves that m_PlayerList entry as the
                // new TeamSystemData made it. A slot that is present but null becomes an empty
                // player with m_IsHave false. Indexing up to 3 requires m_PlayerList to already
                // hold four entries.
                for (int i = 0; i < 4; i++)
                {
                    if (dicPlayers.ContainsKey((byte)i))
                    {
                        TeamPlayer player = new TeamPlayer();
                        if (dicPlayers[(byte)i] != null)
                        {
                            Dictionary<byte, object> dicPlayerData = (Dictionary<byte, object>)dicPlayers[(byte)i];
                            foreach (KeyValuePair<byte, object> kvPlayerData in dicPlayerData)
                            {
                                if (kvPlayerData.Key == 4) { player.m_Gs = (int)kvPlayerData.Value; }
                                else if (kvPlayerData.Key == 1) { player.m_Id = (int)kvPlayerData.Value; }
                                else if (kvPlayerData.Key == 0) { player.m_IsLeader = (bool)kvPlayerData.Value; }
                                else if (kvPlayerData.Key == 3) { player.m_Lv = (int)kvPlayerData.Value; }
                                else if (kvPlayerData.Key == 2) { player.m_Name = (string)kvPlayerData.Value; }
                                else if (kvPlayerData.Key == 5) { player.m_Role = (int)kvPlayerData.Value; }
                                else if (kvPlayerData.Key == 6) { player.m_FaceId = (int)kvPlayerData.Value; }
                                else if (kvPlayerData.Key == 7) { player.m_Sex = (int)kvPlayerData.Value; }
                            }
                            player.m_IsHave = true;
                        }
                        else
                        {
                            player.m_IsHave = false;
                        }
                        data.m_PlayerList[i].Set(player);
                    }
                }
            }
        }
        return data;
    }
    /// <summary>
    /// Writes the same header keys that GetDataByDictionary reads. Members are not written, so a
    /// round trip through both methods loses the player list. m_RoomId is always included, even
    /// when it was never set.
    /// </summary>
    public Dictionary<byte, object> GetDictionaryByData(TeamSystemData data)
    {
        Dictionary<byte, object> dictionary = new Dictionary<byte, object>();
        dictionary.Add(2, data.m_Difficulty);
        dictionary.Add(3, data.m_Pass);
        dictionary.Add(5, data.m_RoomId);
        dictionary.Add(4, data.m_Sence);
        dictionary.Add(1, data.m_Title);
        return dictionary;
    }
    /// <summary>
    /// Parameter 5 must update isInSystemTeam before dispatching, because the create panel's
    /// handler reads that flag to decide whether to switch to the team view. Every response reaches
    /// all three sub-panels, and each acts only on the keys it handles.
    /// </summary>
    public void Net_Receive(OperationResponse operationResponse)
    {
        if (operationResponse.Parameters.ContainsKey((byte)5))
        {
            TeamSystemManager.Instance.isInSystemTeam = (bool)operationResponse.Parameters[(byte)5];
        }
        GameUITeamSystem_List.Instance.Net_Receive_List(operationResponse);
        GameUITeamSystem_Creat.Instance.Net_Receive_Creat(operationResponse);
        GameUITeamSystem_Team.Instance.Net_Receive_Team(operationResponse);
    }
}
