/*
 * Builds the Kakao social panel: a window, GameUIKakao, with four tabs listing game players, Kakao
 * friends to invite, in-game friends to add and received CSP entries. Each list is a grid that
 * clones slots from a template and gives each slot a fixed index. Slots fetch their row by that
 * index through GameUIKakao.Instance, from KakaoManager lists or, for in-game friends, from a list
 * GameUIKakao builds itself. Switching tabs redraws from cached data at once and sends server
 * requests. When replies arrive, KakaoMsgHandler posts MPETypes events, and the components
 * listening on MultiplayManager.onMPEvent redraw. UIKakaoButton routes clicks into tab switches,
 * the voucher prompt and test helpers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ExitGames.Client.Photon;     // required so that this file can access ReturnCode in side OperationResponse

// 界面按钮
public class UIKakaoButton : MonoBehaviour
{
    /// <summary>
    /// Chosen per button object; OnClick branches on it.
    /// </summary>
    public E_BTNTYPE mType = E_BTNTYPE.GAME_FRIEND;

    /// <summary>
    /// Values 7 to 9 call test helpers on KakaoManager and Game instead of changing the panel.
    /// </summary>
    public enum E_BTNTYPE
    {
        GAME_FRIEND = 0,
        KAKAO_FRIEND = 1,
        LIESHEN_FRIEND = 2,
        VOUCHER_CODE = 3,
        GET_CSP = 4,
        CLOSE_UI = 5,
        OPEN_UI = 6,

        // 测试用
        TEST_GAME_FRIEND = 7,
        TEST_KAKAO_FRIEND = 8,
        TEST_KAKAO_INVITE = 9,
    }

    /// <summary>
    /// OPEN_UI and CLOSE_UI change the main menu state. The tab and voucher cases go through
    /// GameUIKakao.Instance, which is set only in that component's Awake.
    /// </summary>
    void OnClick()
    {
        switch (mType)
        {
            case E_BTNTYPE.GAME_FRIEND:
                GameUIKakao.Instance.SetCurStatus(GameUIKakao.E_STATUS.E_GAMEPLAYER);
                break;

            case E_BTNTYPE.KAKAO_FRIEND:
                GameUIKakao.Instance.SetCurStatus(GameUIKakao.E_STATUS.E_KAKAOFRIEND);
                 break;

            case E_BTNTYPE.LIESHEN_FRIEND:
                GameUIKakao.Instance.SetCurStatus(GameUIKakao.E_STATUS.E_INGAMEFRIEND);
                break;

            case E_BTNTYPE.VOUCHER_CODE:
                GameUIKakao.Instance.SetVoucherCode();
                break;

            case E_BTNTYPE.GET_CSP:
                GameUIKakao.Instance.SetCurStatus(GameUIKakao.E_STATUS.E_GETCSP);
                break;

            case E_BTNTYPE.OPEN_UI:                
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_KAKAO);
                break;

            case E_BTNTYPE.CLOSE_UI:
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                break;

            case E_BTNTYPE.TEST_GAME_FRIEND:
                KakaoManager.Instance.TestGamePlayer();
                break;

            case E_BTNTYPE.TEST_KAKAO_FRIEND:
                KakaoManager.Instance.TestKakaoFriend();
                break;

            case E_BTNTYPE.TEST_KAKAO_INVITE:
                // Sends a fixed ID string through Game.Instance rather than through
                // KakaoMsgHandler.
                Game.Instance.KaKaoInviteFriend("qweiqwoiehnoasdhuzyix812312");
                break;
        }
    }
}

// 收发思念之潮网格
public class UIKakaoCSPGrid : MonoBehaviour
{
    /// <summary>
    /// Object cloned for each new slot. When it is not set, RefreshSlots creates nothing and only
    /// requests a reposition.
    /// </summary>
    public GameObject m_template = null;

    /// <summary>
    /// Slots are keyed by their generated object name, so each index is created once and reused on
    /// later refreshes.
    /// </summary>
    Dictionary<string, UIKakaoCSPSlot> m_slots;
    UIGrid m_grid;

    void Awake()
    {
        m_slots = new Dictionary<string, UIKakaoCSPSlot>();
        m_grid = this.GetComponent(typeof(UIGrid)) as UIGrid;
    }

    public void SetClean()
    {
        foreach (KeyValuePair<string, UIKakaoCSPSlot> iter in m_slots)
        {
            iter.Value.Clean();
        }
    }

    /// <summary>
    /// Walks max(targetCount, child count) indices, so slots left over from a longer list are
    /// hidden rather than destroyed. With 5 children and targetCount 3, indices 3 and 4 are
    /// deactivated. Every slot, hidden or not, is refreshed, and a hidden one gets null from
    /// GetCSPByIndex and clears its text.
    /// </summary>
    public void RefreshSlots(int targetCount)
    {
        if (m_template != null)
        {
            Int32 targetSlotCount = Mathf.Max(targetCount, transform.childCount);
            string name = string.Empty;
            UIKakaoCSPSlot slot = null;

            for (int i = 0; i < targetSlotCount; i++)
            {
                // The name is the template name plus 1000 + index, so index 7 gives the suffix
                // "1007". Names stay the same length for indices 0 to 8999.
                name = m_template.name + (i + 1000).ToString();
                if (m_slots.ContainsKey(name))
                {
                    slot = m_slots[name];
                }
                else
                {
                    GameObject newSlot = NGUITools.AddChild(gameObject, m_template);
                    newSlot.name = name;

                    slot = newSlot.GetComponent(typeof(UIKakaoCSPSlot)) as UIKakaoCSPSlot;
                    // The index is set only at creation and never changes, since the slot is
                    // looked up by the same name afterwards.
                    slot.nIndex = i;
                    m_slots[name] = slot;

                }

                slot.gameObject.SetActive(i < targetCount);
                slot.Refresh();
            }
        }

        // Asks UIGrid to lay out its children again after slots are shown or hidden.
        m_grid.repositionNow = true;
    }
}

// 思念之潮内容格子
public class UIKakaoCSPSlot : MonoBehaviour
{
    public int nIndex;
    public UILabel m_txtContent;
    public UIButtonEvent m_button;

    public KakaoCSPBase m_data;

    private void Start()
    {
        // The click is hooked once in Start, so Refresh and Clean can run many times without
        // adding handlers.
        m_button.onClickHandler += OnClick;
    }

    public void Clean()
    {
        m_txtContent.text = string.Empty;
    }

    public void Refresh()
    {
        // Reads by the fixed nIndex, so the text follows whatever now sits at that position of
        // m_lstCSPRecvData.
        m_data = GameUIKakao.Instance.GetCSPByIndex(nIndex);
        if (m_data == null)
        {
            Clean();
            return;
        }

        // KAKAO_CSPCONTENT is a format string whose {0} takes the sender's role name.
        m_txtContent.text = string.Format(GameConfig.GetString("KAKAO_CSPCONTENT"), m_data.RoleName);
    }

    public void OnClick()
    {
        if (m_data == null)
            return;

        // Sends the entry's UID and role name. The KAKAO_RECV_CSP reply removes an entry by the
        // index the server returns and raises KAKAO_CSPLIST, which redraws this grid while the CSP
        // tab is current.
        KakaoMsgHandler.Instance.KaKaoRecvCsp(m_data.UID, m_data.RoleName);
    }
}

// KAKAO好友网格
public class UIKakaoFriendGrid : MonoBehaviour
{
    public GameObject m_template = null;

    Dictionary<string, UIKakaoFriendSlot> m_slots;
    UIGrid m_grid;

    void Awake()
    {
        m_slots = new Dictionary<string, UIKakaoFriendSlot>();
        m_grid = this.GetComponent(typeof(UIGrid)) as UIGrid;
    }

    public void SetClean()
    {
        foreach (KeyValuePair<string, UIKakaoFriendSlot> iter in m_slots)
        {
            iter.Value.Clean();
        }
    }

    /// <summary>
    /// Same slot pooling as UIKakaoCSPGrid.RefreshSlots. Rows come from GameUIKakao.GetItemByIndex,
    /// which reads the Kakao friend list only while that tab is the current status.
    /// </summary>
    public void RefreshSlots(int targetCount)
    {
        if (m_template != null)
        {
            Int32 targetSlotCount = Mathf.Max(targetCount, transform.childCount);
            string name = string.Empty;
            UIKakaoFriendSlot slot = null;

            for (int i = 0; i < targetSlotCount; i++)
            {
                name = m_template.name + (i + 1000).ToString();
                if (m_slots.ContainsKey(name))
                {
                    slot = m_slots[name];
                }
                else
                {
                    GameObject newSlot = NGUITools.AddChild(gameObject, m_template);
                    newSlot.name = name;

                    slot = newSlot.GetComponent(typeof(UIKakaoFriendSlot)) as UIKakaoFriendSlot;
                    slot.nIndex = i;
                    m_slots[name] = slot;

                }

                slot.gameObject.SetActive(i < targetCount);
                slot.Refresh();
            }
        }

        m_grid.repositionNow = true;
    }
}
// KAKAO好友格子
public class UIKakaoFriendSlot : MonoBehaviour
{
    public int nIndex;
    public UILabel m_txtButton;
    public UILabel m_txtName;

    public KakaoBase m_data;


    public KakaoAvatar m_avatar;
    public UIButtonEvent m_button;
    public UISprite m_imgNoHead;

    private void Start()
    {
        m_button.onClickHandler += OnClick;
    }

    public void Clean()
    {
        m_txtName.text = m_txtButton.text = string.Empty;
    }

    public void Refresh()
    {
        m_data = GameUIKakao.Instance.GetItemByIndex(nIndex);
        // On null the name, avatar and button keep whatever they showed before; only the grid's
        // SetActive hides such a slot.
        if (m_data == null)
            return;

        // An empty image URL shows the placeholder sprite instead of loading an avatar.
        if (m_data.imgUrl != string.Empty)
        {
            m_avatar.m_img.gameObject.SetActive(true);
            m_imgNoHead.enabled = false;
            m_avatar.LoadURL(m_data.imgUrl);
        }
        else
        {
            m_avatar.m_img.gameObject.SetActive(false);
            m_imgNoHead.enabled = true;
        }

        m_txtName.text = m_data.nickname;

        // The m_lstKakaoInvited list decides whether the button shows as already sent. It is
        // filled by the KAKAO_REQUEST_INVITE_LIST reply and by successful invites in
        // OnMPEventHandler.
        if (KakaoManager.Instance.m_lstKakaoInvited.Contains(m_data.kakaoID))
        {
            m_button.SetDisable(true);            
            m_button.m_lblText.text = GameConfig.GetString("KAKAO_KAKAOINVITE_S");
        }
        else
        {
            m_button.SetDisable(false);
            m_button.m_lblText.text = GameConfig.GetString("KAKAO_KAKAOINVITE");
        }
    }

    /// <summary>
    /// Removes the handler in case the slot is destroyed while still waiting for an invite reply.
    /// </summary>
    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
    }

    // 响应服务器队列的请求
    private void OnMPEventHandler(MPEventArgs args)
    {
        // Only the two invite result types end the wait. Any other event type returns before the
        // waiting box is hidden, and the subscription stays.
        if (m_data == null)
            return;

        switch (args.Type)
        {
            case MPETypes.KAKAO_INVITE_KAKAOFRIEND:
                {
                    // 通过ID申请请求添加
                    AppServerController.Instance.KakaoInvitePlayer(m_data.kakaoID, string.Format(GameConfig.GetString("KAKAO_INVITETEXT"), args.UID), GameConfig.GetString("KAKAO_INVITEURL") );

                    // The server uid (args.UID) was formatted into the KAKAO_INVITETEXT message
                    // sent through AppServerController just above. The Kakao ID is then recorded
                    // so later Refresh calls keep showing the button as used.
                    KakaoManager.Instance.m_lstKakaoInvited.Add(m_data.kakaoID);

                    m_button.SetDisable(true);
                    m_button.m_lblText.text = GameConfig.GetString("KAKAO_KAKAOINVITE_S");
                }
                break;

            case MPETypes.KAKAO_INVITE_KAKAOFRIEND_FAIL:
                break;

            default:
                return;
        }

        // Both success and failure reach here: the waiting box is hidden and the handler removed,
        // so each click listens for a single result.
        GameUIMessageBox.HideWaitingBox();
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
  
    }

    /// <summary>
    /// Subscribes right after sending the request. The waiting box shown here is closed by
    /// OnMPEventHandler once an invite result event arrives.
    /// </summary>
    public void OnClick()
    {
        if (m_data == null)
            return;

        KakaoMsgHandler.Instance.KaKaoInviteFriend(m_data.kakaoID);

        // 监听服务器队列
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;

        GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
    }
}

// 当前游戏好友列表UI
public class UIKakaoGamePlayerGrid : MonoBehaviour
{
    public GameObject m_template = null;

    Dictionary<string, UIKakaoGamePlayerSlot> m_slots;
    UIGrid m_grid;

    void Awake()
    {
        m_slots = new Dictionary<string, UIKakaoGamePlayerSlot>();
        m_grid = this.GetComponent(typeof(UIGrid)) as UIGrid;
    }

    public void SetClean()
    {
        foreach (KeyValuePair<string, UIKakaoGamePlayerSlot> iter in m_slots)
        {
            iter.Value.Clean();
        }
    }

    /// <summary>
    /// Same slot pooling as UIKakaoCSPGrid.RefreshSlots. Rows come from GameUIKakao.GetItemByIndex,
    /// which reads the game-player list unless the Kakao friend tab is current.
    /// </summary>
    public void RefreshSlots(int targetCount)
    {
        if (m_template != null)
        {
            Int32 targetSlotCount = Mathf.Max(targetCount, transform.childCount);
            string name = string.Empty;
            UIKakaoGamePlayerSlot slot = null;

            for (int i = 0; i < targetSlotCount; i++)
            {
                name = m_template.name + (i + 1000).ToString();
                if (m_slots.ContainsKey(name))
                {
                    slot = m_slots[name];
                }
                else
                {
                    GameObject newSlot = NGUITools.AddChild(gameObject, m_template);
                    newSlot.name = name;

                    slot = newSlot.GetComponent(typeof(UIKakaoGamePlayerSlot)) as UIKakaoGamePlayerSlot;
                    slot.nIndex = i;
                    m_slots[name] = slot;
                }

                slot.gameObject.SetActive(i < targetCount);
                slot.Refresh();
            }
        }

        m_grid.repositionNow = true;
    }
}
// 当前游戏好友列表格子
public class UIKakaoGamePlayerSlot : MonoBehaviour
{
    public int nIndex;
    public UILabel m_txtPlayerName;
    public UILabel m_txtKakaoName;
    public UILabel m_txtRoleInfo;
    public UISprite m_imgRoleType;

    public KakaoBase m_data;
    public KakaoGameRoleBase m_roleData;

    public KakaoAvatar m_avatar;
    public UIButtonEvent m_button;
    public UISprite m_imgNoHead;

    private void Start()
    {
        m_button.onClickHandler += OnClick;
    }

    /// <summary>
    /// Listens only while enabled. OnDisable also stops the countdown, so a hidden slot neither
    /// redraws nor ticks.
    /// </summary>
    void OnEnable()
    {
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
    }

    void OnDisable()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;

        CancelInvoke("UpdateTime");
    }

    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
    }

    public void Clean()
    {
        m_txtRoleInfo.text = m_txtKakaoName.text = m_txtPlayerName.text = string.Empty;
    }

    public void Refresh()
    {
        // GetItemByIndex returns from m_lstGamePlayer here as long as the current status is not
        // E_KAKAOFRIEND.
        m_data = GameUIKakao.Instance.GetItemByIndex(nIndex);
        if (m_data == null)
            return;

        if (m_data.imgUrl != string.Empty)
        {
            m_avatar.m_img.gameObject.SetActive(true);
            m_imgNoHead.enabled = false;
            m_avatar.LoadURL(m_data.imgUrl);
        }
        else
        {
            m_avatar.m_img.gameObject.SetActive(false);
            m_imgNoHead.enabled = true;
        }
        m_txtKakaoName.text = m_data.nickname;

        RefreshRoleInfo();
    }

    private void OnMPEventHandler(MPEventArgs args)
    {
        if (m_data == null)
            return;

        // KAKAO_LOAD_ROLEINFO fills in rows that had no role yet. KAKAO_CSP_SENDLIST, posted after
        // the send list reloads or a send succeeds, re-checks CanSendCSP for this player's button.
        switch (args.Type)
        {
            // 接收到LoadRoleInfo的请求
            case MPETypes.KAKAO_LOAD_ROLEINFO:
                // A role already found is kept; only slots whose lookup failed try again.
                if( m_roleData == null )
                    RefreshRoleInfo();   
                break;

            // 调用发送数据的消息队列
            case MPETypes.KAKAO_CSP_SENDLIST:
                {
                    // 检查是否可以发送CSP
                    if (KakaoManager.Instance.CanSendCSP(m_data.brirovoID))
                        m_button.SetDisable(false);
                    else
                        m_button.SetDisable(true);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Looks up role info by the Kakao entry's brirovoID. Without it, the row shows "???" and a
    /// disabled button. With it, the send button is enabled if CanSendCSP allows; otherwise it is
    /// disabled and a one-second countdown starts.
    /// </summary>
    public void RefreshRoleInfo()
    {
        if (m_data == null)
            return;
        // Cancelling first keeps repeated refreshes from stacking several UpdateTime schedules on
        // this component.
        CancelInvoke("UpdateTime");

        m_roleData = KakaoManager.Instance.GetRoleByBriroVoID(m_data.brirovoID);
        if (m_roleData == null)
        {
            m_imgRoleType.gameObject.SetActive(false);
            m_txtPlayerName.text = m_txtRoleInfo.text = "???";
            m_button.m_lblText.text = "???";
            m_button.SetDisable(true);
        }
        else
        {
            m_imgRoleType.gameObject.SetActive(true);
            m_txtPlayerName.enabled = true;

            m_txtPlayerName.text = string.Format("Lv.{0} {1}", m_roleData.Level, m_roleData.RoleName);
            m_txtRoleInfo.text = GameConfig.GetString("TIP_EQUIPSCORE")+":"+m_roleData.Value.ToString();
            m_imgRoleType.spriteName = Tools.GetRoleImgNameByStyle(m_roleData.RoleType);


            m_button.m_lblText.text = GameConfig.GetString("KAKAO_KAKAOSEND");

            // 当前，需要检查是否可以发送
            if (KakaoManager.Instance.CanSendCSP(m_data.brirovoID))
                m_button.SetDisable(false);
            else
            {
                m_button.SetDisable(true);
                // Runs UpdateTime right away and then every second until it finds the cooldown
                // over.
                InvokeRepeating("UpdateTime", 0f, 1f);
            }
        }
    }

    public void OnClick()
    {
        if (m_data == null)
            return;

        // Re-checks CanSendCSP, so a click on a button that is still enabled sends nothing once
        // the cooldown applies. The button is redrawn later by the KAKAO_CSP_SENDLIST event the
        // reply posts.
        if (KakaoManager.Instance.CanSendCSP(m_data.brirovoID))
        {
            KakaoMsgHandler.Instance.KaKaoSendCsp(m_data.brirovoID);
        }
    }

    /// <summary>
    /// Counts down a two-hour wait from the send time in KakaoManager's record. A missing record or
    /// an elapsed window re-enables the button and stops the timer.
    /// </summary>
    public void UpdateTime()
    {
        if (m_roleData == null)
            return;

        KakaoCSPBase cspInfo = KakaoManager.Instance.GetCSPInfo(m_roleData.brirovoID);
        if (cspInfo == null)
        {
            m_button.m_lblText.text = GameConfig.GetString("KAKAO_KAKAOSEND");
            m_button.SetDisable(false);
            CancelInvoke("UpdateTime");
            return;
        }

        if (cspInfo.dt.AddHours(2) < DateTime.Now)
        {
            m_button.m_lblText.text = GameConfig.GetString("KAKAO_KAKAOSEND");
            m_button.SetDisable(false);
            CancelInvoke("UpdateTime");
            return;
        }

        // The label shows whole hours and minutes left: 1 h 5 min remaining displays as "1:5".
        TimeSpan span = cspInfo.dt.AddHours(2) - DateTime.Now;
        m_button.m_lblText.text = string.Format("{0}:{1}", span.Hours, span.Minutes);
        m_button.SetDisable(true);

    }
}

// 游戏内添加KAKAO好友
public class UIKakaoInGameGrid : MonoBehaviour
{
    public GameObject m_template = null;

    Dictionary<string, UIKakaoInGameSlot> m_slots;
    UIGrid m_grid;

    void Awake()
    {
        m_slots = new Dictionary<string, UIKakaoInGameSlot>();
        m_grid = this.GetComponent(typeof(UIGrid)) as UIGrid;
    }

    public void SetClean()
    {
        foreach (KeyValuePair<string, UIKakaoInGameSlot> iter in m_slots)
        {
            iter.Value.Clean();
        }
    }

    /// <summary>
    /// Same slot pooling as UIKakaoCSPGrid.RefreshSlots. Rows come from the m_lstInGame list that
    /// GameUIKakao builds.
    /// </summary>
    public void RefreshSlots(int targetCount)
    {
        if (m_template != null)
        {
            Int32 targetSlotCount = Mathf.Max(targetCount, transform.childCount);
            string name = string.Empty;
            UIKakaoInGameSlot slot = null;

            for (int i = 0; i < targetSlotCount; i++)
            {
                name = m_template.name + (i + 1000).ToString();
                if (m_slots.ContainsKey(name))
                {
                    slot = m_slots[name];
                }
                else
                {
                    GameObject newSlot = NGUITools.AddChild(gameObject, m_template);
                    newSlot.name = name;

                    slot = newSlot.GetComponent(typeof(UIKakaoInGameSlot)) as UIKakaoInGameSlot;
                    slot.nIndex = i;
                    m_slots[name] = slot;

                }

                slot.gameObject.SetActive(i < targetCount);
                slot.Refresh();
            }
        }

        m_grid.repositionNow = true;
    }
}

public class UIKakaoInGameSlot : MonoBehaviour
{
    public int nIndex;
    public UILabel m_txtName;
    public UISprite m_imgRoleType;

    public KakaoGameRoleBase m_data;

    public UIButtonEvent m_button;

    private void Start()
    {
        m_button.onClickHandler += OnClick;
    }

    public void Clean()
    {
        m_txtName.text = string.Empty;
    }

    public void Refresh()
    {
        // Reads GameUIKakao's m_lstInGame, which RefreshInGame rebuilds just before redrawing this
        // grid.
        m_data = GameUIKakao.Instance.GetInGameByIndex(nIndex);
        if (m_data == null)
            return;

        m_txtName.text = string.Format("Lv{0}-{1}", m_data.Level, m_data.RoleName);
        m_imgRoleType.spriteName = Tools.GetRoleImgNameByStyle( m_data.RoleType);

        // Rows whose ID is already in m_lstInGameInvited show the used label with a disabled
        // button.
        if (KakaoManager.Instance.m_lstInGameInvited.Contains(m_data.brirovoID))
        {
            m_button.SetDisable(true);
            m_button.m_lblText.text = GameConfig.GetString("KAKAO_KAKAOADD_S");
        }
        else
        {
            m_button.SetDisable(false);
            m_button.m_lblText.text = GameConfig.GetString("KAKAO_KAKAOADD");
        }
    }

    public void OnClick()
    {
        if (m_data == null)
            return;

        // Passes the ID as a string. The row is marked as added right away, without waiting for
        // any reply.
        AppServerController.Instance.KakaoAddPlayerToFriend(m_data.brirovoID.ToString());

        KakaoManager.Instance.m_lstInGameInvited.Add(m_data.brirovoID);
        m_button.SetDisable(true);
        m_button.m_lblText.text = GameConfig.GetString("KAKAO_KAKAOADD_S");
        
    }
}

// KAKAO 好友界面
public class GameUIKakao : MonoBehaviour
{
    /// <summary>
    /// Each status matches one panel and one grid. SetCurStatus keeps exactly one of the four
    /// panels active.
    /// </summary>
    public enum E_STATUS
    {
        E_GAMEPLAYER = 0,
        E_KAKAOFRIEND = 1,
        E_INGAMEFRIEND = 2,
        E_GETCSP = 3,
    }

    public GameObject m_uiRoot;
    public GameObject m_panelGamePlayer;
    public GameObject m_panelKakaoFriend;
    public GameObject m_panelInGame;
    public GameObject m_panelCSP;

    public UIKakaoGamePlayerGrid m_gridGamePlayer;
    public UIKakaoFriendGrid m_gridKakaoFriend;
    public UIKakaoInGameGrid m_gridInGame;
    public UIKakaoCSPGrid m_gridCSP;

    /// <summary>
    /// Also decides which KakaoManager list GetItemByIndex reads, and which list events trigger a
    /// redraw.
    /// </summary>
    private E_STATUS m_curStatus = E_STATUS.E_GAMEPLAYER;
    // 有KAKAO账号的游戏好友
    private List<KakaoGameRoleBase> m_lstInGame = new List<KakaoGameRoleBase>();

    /// <summary>
    /// Set in Awake and cleared in OnDestroy. Slots and buttons reach the panel through this
    /// property.
    /// </summary>
    private static GameUIKakao mInstance = null;
    public static GameUIKakao Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        // Subscribed for the component's whole lifetime, not only while shown, so list events keep
        // redrawing the current tab even while m_uiRoot is hidden.
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
    }

    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        mInstance = null;
    }

    /// <summary>
    /// Showing always resets to the game-player tab, which also sends that tab's requests.
    /// </summary>
    public void SetShow(bool bShow)
    {
        m_uiRoot.SetActive(bShow);
        if (bShow)
        {
            SetCurStatus(E_STATUS.E_GAMEPLAYER);
        }
    }

    /// <summary>
    /// Redraws from cached KakaoManager data first, then asks the servers for fresh data. The
    /// replies arrive as MPETypes events, and OnMPEventHandler turns them into a second redraw if
    /// that tab is still current.
    /// </summary>
    public void SetCurStatus(E_STATUS eStatus)
    {
        m_curStatus = eStatus;

        m_panelGamePlayer.SetActive(eStatus == E_STATUS.E_GAMEPLAYER);
        m_panelKakaoFriend.SetActive(eStatus == E_STATUS.E_KAKAOFRIEND);
        m_panelInGame.SetActive(eStatus == E_STATUS.E_INGAMEFRIEND);
        m_panelCSP.SetActive(eStatus == E_STATUS.E_GETCSP);

        switch (eStatus)
        {
            case E_STATUS.E_GAMEPLAYER:
                RefreshGamePlayer();
                AppServerController.Instance.KakaoGetGamePlayerList();
                KakaoMsgHandler.Instance.KaKaoRequestCSPSendData();
                break;

            case E_STATUS.E_KAKAOFRIEND:
                RefreshKakaoFriend();
                AppServerController.Instance.KakaoGetFriendList();
                // The invite list is requested each time this tab opens until a
                // KAKAO_REQUEST_INVITE_LIST reply has set m_bRequestKakaoInvitedData.
                if (!KakaoManager.Instance.m_bRequestKakaoInvitedData)
                {
                    KakaoMsgHandler.Instance.KaKaoRequestInviteData();
                }
                break;

            case E_STATUS.E_INGAMEFRIEND:
                // This tab is built from local friend data only, with no server request.
                RefreshInGame();
                break;

            case E_STATUS.E_GETCSP:
                RefreshCSP();
                KakaoMsgHandler.Instance.KaKaoRequestRecvData();
                break;
        }
    }

    // 输入邀请码领取奖励
    public void SetVoucherCode()
    {
        // Input is limited to digits, and VoucherCodeHandler receives the entered text.
        GameUIMessageBox.DoInputBox(GameConfig.GetString("KAKAO_VOUCHER_INPUT"), VoucherCodeHandler, GameConfig.GetString("UICONFIRM"), string.Empty, INPUT_TYPE.OnlyNumber, 0);
    }

    bool VoucherCodeHandler(bool bYes, string content)
    {
        // Every path returns true. Cancel or an empty entry sends nothing.
        if (!bYes || content == string.Empty)
        {
            return true;
        }

        int nCode = 0;
        // Digits can still fail to parse when the number is too large: "3000000000" exceeds
        // 2147483647 and shows the invalid-code message.
        if (!int.TryParse(content, out nCode))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("KAKAO_INVAILD_CODE"), null);
            return true;
        }

        KakaoMsgHandler.Instance.KakaoGetInviteCodeGift(nCode);
        return true;
    }

    private void OnMPEventHandler(MPEventArgs args)
    {
        // Events for tabs that are not current are ignored. Switching to such a tab later redraws
        // it through SetCurStatus.
        switch (args.Type)
        {
            case MPETypes.KAKAO_GAMEPLAYERLIST:
                if (m_curStatus == E_STATUS.E_GAMEPLAYER)
                    RefreshGamePlayer();
                break;

            case MPETypes.KAKAO_FRIENDLIST:
                if (m_curStatus == E_STATUS.E_KAKAOFRIEND)
                    RefreshKakaoFriend();
                break;

            case MPETypes.KAKAO_CSPLIST:
                if (m_curStatus == E_STATUS.E_GETCSP)
                    RefreshCSP();
                break;

            default:
                break;
        }
    }

    void RefreshGamePlayer()
    {
        m_gridGamePlayer.RefreshSlots(KakaoManager.Instance.m_lstGamePlayer.Count);
    }

    void RefreshKakaoFriend()
    {
        m_gridKakaoFriend.RefreshSlots(KakaoManager.Instance.m_lstKakaoFriend.Count);
    }

    void RefreshCSP()
    {
        m_gridCSP.RefreshSlots(KakaoManager.Instance.m_lstCSPRecvData.Count);
    }

    void RefreshInGame()
    {
        // Rebuilt from scratch each time the tab opens. Only friends with a positive m_yunyoyoID
        // are kept, and that value becomes the row's brirovoID.
        m_lstInGame.Clear();
        int nCount = Hero.MyHero.GetFriendCount();
        for (int i = 0; i < nCount; i++)
        {
            cFriendInfo info = Hero.MyHero.GetFriendInfo(i, false);
            if (info == null || info.m_yunyoyoID <= 0)
                continue;

            KakaoGameRoleBase role = new KakaoGameRoleBase();
            role.brirovoID = info.m_yunyoyoID;
            role.RoleName = info.m_Name;
            role.Level = info.m_Level;
            role.RoleType = info.m_Class;
            m_lstInGame.Add(role);
        }
        m_gridInGame.RefreshSlots(m_lstInGame.Count);
    }

    // 当前列表 (游戏好友 或 KAKAO好友) 中的一项
    public KakaoBase GetItemByIndex(int nIndex)
    {
        // Shared by game-player and Kakao-friend slots; any status other than E_KAKAOFRIEND reads
        // m_lstGamePlayer. An out-of-range index gives null, which the slots treat as no row.
        List<KakaoBase> lst = m_curStatus == E_STATUS.E_KAKAOFRIEND ? KakaoManager.Instance.m_lstKakaoFriend : KakaoManager.Instance.m_lstGamePlayer;
        if (nIndex < 0 || nIndex >= lst.Count)
            return null;
        return lst[nIndex];
    }

    public KakaoCSPBase GetCSPByIndex(int nIndex)
    {
        // An index past the list end returns null, which lets the CSP slot clear its text.
        List<KakaoCSPBase> lst = KakaoManager.Instance.m_lstCSPRecvData;
        if (nIndex < 0 || nIndex >= lst.Count)
            return null;
        return lst[nIndex];
    }

    public KakaoGameRoleBase GetInGameByIndex(int nIndex)
    {
        if (nIndex < 0 || nIndex >= m_lstInGame.Count)
            return null;
        return m_lstInGame[nIndex];
    }
}
