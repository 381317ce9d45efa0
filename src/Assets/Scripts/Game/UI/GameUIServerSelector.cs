/*
 * Drives a login server-selection panel that shows or hides a root UI object and pages through
 * server areas, three per page. A server list for the chosen area is requested through Game when
 * ServerManager has no entry at index 0. Multiplayer events from MultiplayManager refresh the page
 * buttons, slots or selected server, but only while the panel is visible. Opening the panel clears
 * the selection and the cached server list, resets both page indices and selects area 0, and a
 * delayed SetDefault then picks the often-used server. EnterServer passes the chosen server's IP,
 * name and ID to GameLoginRoot.
 */
using UnityEngine;
using System.Collections.Generic;
using Cloud.Message;

public class GameUIServerSelector : MonoBehaviour
{
    #region
    /// <summary>
    /// Number of server slots the grid is told to refresh, and the divisor in GetMaxSizeOfItemList.
    /// </summary>
    private const int PageSizeOfItems = 8;
    #endregion
    #region UI variables

    public ServerItemGrid m_serverItemGrid;
    public GameObject m_btnItemPrev;
    public GameObject m_btnItemNext;
    public GameObject m_rootUI;
    public UILabel m_selectedItem;
    public UISprite m_imgSelectServerStatus;
    public UILabel m_CurServerArea;
    #endregion
    /// <summary>
    /// Area index sent with the server-list request; after SelectPage it counts down from
    /// m_AreaCount, while 0 stays 0.
    /// </summary>
    private int m_curPageIndexOfItemList;

    private List<ServerItem> m_showList;
    private ServerItem m_selectItem;
    private static GameUIServerSelector mInstance;
    public static GameUIServerSelector Instance
    {
        get
        {
            return mInstance;
        }
    }

    #region MonoBehaviour

    void Start()
    {
        // Paired with the removal in OnDestroy so the handler is not left attached to
        // MultiplayManager after this object is gone.
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;

        SetShow(false);
    }

    private void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        mInstance = null;
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
    }
    #endregion
    #region event handle
    private void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            case MPETypes.LOGIN_SERVER_LIST:
                // Every case is ignored while the panel is hidden, because showing it rebuilds the
                // state anyway.
                if (m_rootUI.activeSelf)
                {

                    RefreshPageItem();

                    RefreshItem();
                }
                break;
            case MPETypes.UPDATE_SERVER_STATE:
                if (m_rootUI.activeSelf)
                {

                }
                break;
            case MPETypes.LOGIN_SERVER_LAST_SERVER:
                if (m_rootUI.activeSelf)
                {
                    // locate to last selected server
                    SelectServer(ServerManager.Instance.GetLastServer());
                }
                break;
            case MPETypes.LOGIN_SERVER_RECOMMAND_LIST:
                if (m_rootUI.activeSelf)
                {
                    UIServerSingleItem.RefreshAll();
                }
                break;
        }
    }
    #endregion
    #region display update
    public void SetShow(bool bValue)
    {
        // Acts only when visibility really changes, so a second SetShow(true) does not reset the
        // selection or request lists again.
        if (m_rootUI.activeSelf != bValue)
        {
            m_rootUI.SetActive(bValue);
            if (bValue)
            {
                //init  
                m_selectItem = null;
                m_selectedItem.text = string.Empty;
                m_imgSelectServerStatus.enabled = false;

                Game.Instance.GetServerRegionNum();
                
                UIServerItemSlot.ClearSelectedStatus();

                // Invoked by method name after 0.01 seconds, so renaming SetDefault breaks this
                // call.
                Invoke("SetDefault", 0.01f);
                m_curPageIndexOfItemList = 0;
                m_curIndexOfPage = 0;
                m_CurServerArea.text = GetPageName(0);
                if (!ServerManager.Instance.IsLoadRecommand)
                {
                    Game.Instance.GetServerRecommandList(Game.Instance.yyy_uid, Game.Instance.yyy_isAppstore);
                }
                // The list is cleared before SelectPage(0), which requests a fresh list when index
                // 0 yields no server.
                ServerManager.Instance.m_serverList.Clear();
                GameUIServerSelector.Instance.SelectPage(0);
            }
            else
            {
            }
        }
    }

    public void SetDefault()
    {
        ServerItem favoriteServer = ServerManager.Instance.GetServerItemByID(GameLoginRoot.Instance.GetOftenServer());
        if (favoriteServer != null)
        {
            SelectServer(favoriteServer);
        }

        RefreshPageItem();

        RefreshItem();
        UIServerSingleItem.RefreshAll();
    }

    public void RefreshPageItem()
    {
        // Prev hides on the first page, Next hides on the last page, and both hide when there is
        // one page. With m_AreaCount 7 there are 3 pages, so on page 2 Next hides.
        m_btnItemPrev.SetActive(!(0 == m_curIndexOfPage || 1 == GetMaxSizeOfPage()));
        m_btnItemNext.SetActive(!(m_curIndexOfPage + 1 == GetMaxSizeOfPage() || 1 == GetMaxSizeOfPage()));
        UIServerAreaSlot.RefreshAll();
    }
    public void RefreshItem()
    {
        m_serverItemGrid.RefreshSlots(PageSizeOfItems);
    }

    public int m_AreaCount {get;set;}
    public int m_curIndexOfPage { get; set; }
    // get max size of page this menu has
    public int GetMaxSizeOfPage()
    {
        // Entry 0 is the new-server label and entries 1..m_AreaCount are areas, three entries per
        // page. For 7 areas, 7/3+1 = 3 pages.
        return m_AreaCount / 3 + 1;
    }
    // get max size of server on item list 
    public int GetMaxSizeOfItemList()
    {
        // Ceiling division: 17 servers gives 16/8+1 = 3. With 0 servers, -1/8 truncates to 0, so
        // the result is 1.
        return (ServerManager.Instance.GetMaxServerCount() - 1) / PageSizeOfItems + 1;
    }

    public void NextPageOfItemList()
    {
        m_curIndexOfPage = Mathf.Min(m_curIndexOfPage + 1, GetMaxSizeOfPage()-1);
        RefreshPageItem();
    }
    public void PrevPageOfItemList()
    {
        m_curIndexOfPage = Mathf.Max(m_curIndexOfPage - 1, 0);
        RefreshPageItem();
    }

    //change page to select server list
    public void SelectPage(int nPage)
    {
        // Slot nPage on page m_curIndexOfPage gives the raw entry nPage+3*page. A nonzero raw
        // entry r maps to area m_AreaCount-r+1, so with 7 areas, page 1, slot 2, r is 5 and the
        // area is 3.
        if (m_curIndexOfPage == 0 && nPage == 0)
        {
            m_curPageIndexOfItemList = 0;
        }
        else
        {
            m_curPageIndexOfItemList = nPage+m_curIndexOfPage*3;
        }

        if (m_curPageIndexOfItemList != 0)
        {
            m_curPageIndexOfItemList = m_AreaCount - m_curPageIndexOfItemList+1;
        }
        // A cached server at index 0 means the list is already loaded. Otherwise a request is
        // sent, and the LOGIN_SERVER_LIST event refreshes the grid later.
        if (GetItemByIndex(0) != null)
        {
            RefreshItem();
        }
        else
        {
            Game.Instance.GetServerList(Game.Instance.yyy_uid ,m_curPageIndexOfItemList, Game.Instance.yyy_isAppstore);
        }

    }

    public ServerItem GetItemByIndex(int nIndex)
    {
        return ServerManager.Instance.GetServerByIndex(nIndex);
    }
    public void SelectServer(ServerItem selectItem)
    {
        m_selectItem = selectItem;
        // Needs a non-null item. The zone ID is stored on Game before the labels change.
        Game.Instance.ZoneID = m_selectItem.ZoneID;
        m_selectedItem.text = selectItem.strServerName;
        m_imgSelectServerStatus.enabled = true;
        m_imgSelectServerStatus.spriteName = selectItem.isNew ? "server_state_new" : "server_state";
    }

    public string GetPageName(int nIndex)
    {
        // Uses the same numbering as SelectPage, so the label matches the area requested. With 7
        // areas, page 2, slot 2, the raw entry is 8, which exceeds 7, so the slot gets an empty
        // string.
        int nTempIndexOfPage = nIndex + m_curIndexOfPage * 3;
        if (nTempIndexOfPage == 0 && m_curIndexOfPage == 0)
        {
            return GameConfig.GetString("LBL_NEWSERVER");
        }

        if (nTempIndexOfPage <= m_AreaCount)
        {
            if (nTempIndexOfPage == 0 && m_curIndexOfPage == 0)
            {
                return GameConfig.GetString("LBL_NEWSERVER");
            }
            else
            {
                return string.Format(GameConfig.GetString("LOGIN_SERVER_AREA"), m_AreaCount - nTempIndexOfPage + 1);

            }
        }
        return string.Empty;
    }
    #endregion

    #region OnClickEvent
    public void EnterServer()
    {
        // Without a selection, the player only gets a message box and nothing is sent to
        // GameLoginRoot.
        if (m_selectItem == null)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LOGIN_SELECTSERVER_FIRST"), null);
            return;
        }
        GameLoginRoot.Instance.EnterGameServer(m_selectItem.strServerIP, m_selectItem.strServerName, m_selectItem.nServerID);
    }


    public void RefreshServerItems()
    {
    }
    #endregion


}
