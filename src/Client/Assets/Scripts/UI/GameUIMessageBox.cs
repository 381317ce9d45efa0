/*
 * Runs one scene-wide set of NGUI dialogs: a yes/no box, an OK box, an input box, a waiting box
 * and a not-enough-money box. The instance registers itself in Awake, and the static Do…/Show…
 * helpers reach it through Instance, doing nothing if none exists. Each box stores a caller's
 * handler in an event field; the matching button method hides the panel, calls that handler and
 * drops it only when the handler returns true. A multiplayer disconnect opens an OK box whose
 * handler resets state and returns to the lobby. A quick-team countdown runs on InvokeRepeating,
 * and HideWaitingBox cancels it.
 */
using UnityEngine;

public class GameUIMessageBox : MonoBehaviour
{
	public GameObject m_MsgBoxPanel;
	public UILabel m_txtContent;

	public GameObject m_waitingBoxPanel;
	public GameObject m_waitingBoxExit;
	public UILabel m_txtWaitingBox;

	public GameObject m_inputBoxPanel;
	public UIInput m_inputBox;
	public UILabel m_txtInputBox;
	public UILabel m_txtInputButton;

	public delegate bool MsgBoxResultHandler(bool bYes);
	public event MsgBoxResultHandler onMsgBoxEvent = null;

	public delegate bool InputBoxResultHandler(bool bYes, string content);
	public event InputBoxResultHandler onInputBoxEvent = null;

	private static GameUIMessageBox mInstance = null;

	#region OkBox

	public delegate bool OkBoxResultHandler();
	public event OkBoxResultHandler onOkBoxEvent = null;

	public GameObject m_MsgOkBox;
	public UILabel m_txtOkBox;

	#endregion

	#region NotEnoughMoneyBox

	public GameObject m_notEnoughMoneyBox;
	public UILabel m_notEnoughMoneyBoxContent;

	#endregion

	#region QuickTeamBox

	public GameObject m_QuickTeam;
	public GameObject m_Yes;
	public GameObject m_No;

	#endregion

	/// <summary>
	/// True when the money box is offering gold for VIP gold; false when it is offering a VIP gold
	/// top-up.
	/// </summary>
	bool m_bIsGold = false;
	int m_nNeedMoney = 0;

	/// <summary>
	/// Bag count worked out by the last money box; NotEnoughMoneyConfirm reads it for both the cost
	/// check and the purchase.
	/// </summary>
	int needBagNum = 0;
	int vipGoldToBag = 100;
	int GoldNumByVipGold = 20000;

	int m_QuickTeamPartnerNum = 1;
	int m_LeaderID = 0;

	public static GameUIMessageBox Instance
	{
		get
		{
			return mInstance;
		}
	}

	public void Awake()
	{
		mInstance = this;
	}

	public void Start()
	{
        // Events are added in Start rather than Awake, so MultiplayManager.Instance can be set up
        // in its own Awake first.
        MultiplayManager.Instance.onMPEvent += new MultiplayManager.OnEventHandler(Instance_onMPEvent);
		if (m_MsgBoxPanel != null)
		{
			m_MsgBoxPanel.SetActive(false);
		}
		if (m_waitingBoxPanel != null)
		{
			m_waitingBoxPanel.SetActive(false);
		}
		if (m_inputBoxPanel != null)
		{
			m_inputBoxPanel.SetActive(false);
		}
		if (m_MsgOkBox != null)
		{
			m_MsgOkBox.SetActive(false);
		}
		if (m_notEnoughMoneyBox != null)
		{
			m_notEnoughMoneyBox.SetActive(false);
		}
	}

	void OnDestroy()
	{
         // A new delegate for the same target and method counts as equal in C#, so this removes
         // the handler added in Start.
         MultiplayManager.Instance.onMPEvent -= new MultiplayManager.OnEventHandler(Instance_onMPEvent);
		// With no instance left, the static helpers become no-ops and cannot reach a destroyed
		// object.
		mInstance = null;
	}

    void Instance_onMPEvent(MPEventArgs args)
    {
        if (args.Type == MPETypes.DISCONNECT)
        {
			// Disconnects on the login screen get no dialog; only in-game disconnects show one.
			if(GameLoginRoot.Instance == null)
			{
            switch (NetMsgHandler.Instance.m_KickResult)
            {
                case ACCOUNT_KICK_RESULT.ACKR_OLD_PLAYER:
                        DoMessageOKBox(GameConfig.GetString("LBL_KICKOUTPLAYER"), HandleDisconnect);
                        HideWaitingBox();
                    break;
                case ACCOUNT_KICK_RESULT.ACKR_HEARTBEAT_DELAY:
                        DoMessageOKBox(GameConfig.GetString("LBL_HEART_HEAT"), HandleDisconnect);
                        HideWaitingBox();
                    break;
                case ACCOUNT_KICK_RESULT.ACKR_CLOSE_ACCOUNT:
                        DoMessageOKBox(GameConfig.GetString("LOGIN_ERR_LOCK"), HandleDisconnect);
                        HideWaitingBox();
                    break;
                case ACCOUNT_KICK_RESULT.NONE:
                    DoMessageOKBox(GameConfig.GetString("LOST_CONNECTION"), HandleDisconnect);
                        HideWaitingBox();
           
                    break;
                default:
                        DoMessageOKBox(GameConfig.GetString("LOST_CONNECTION"), HandleDisconnect);
                        HideWaitingBox();
                        break;
            }
            // The kick reason is reset after use, so a later ordinary disconnect goes to the NONE
            // case and shows the lost-connection text.
            NetMsgHandler.Instance.m_KickResult = ACCOUNT_KICK_RESULT.NONE;
			}
        }
    }

    /// <summary>
    /// Runs as the OK handler of the disconnect box and returns true, so DoBtnOk clears it after
    /// one use.
    /// </summary>
    public bool HandleDisconnect()
    {
		if (Game.Instance != null)
		{
			Game.Instance.InitializeRolePanelData();
		}
		if(GameLoginRoot.Instance == null)
			GameSceneManager.LoadScene("Ayala", false);

		Time.timeScale = 1.0f;

        if (CharacterFacegrids.Instance != null)
		CharacterFacegrids.Instance.ClearFace();

        if (GameUICharacter.Instance != null)
		GameUICharacter.Instance.ClearLocker();

		return true;
	}

	public void DoBtnYes()
	{
		m_MsgBoxPanel.SetActive(false);
		if (onMsgBoxEvent != null)
		{
			// A handler that returns false stays subscribed and will also get the result of the
			// next yes/no box.
			if (onMsgBoxEvent(true))
			{
				onMsgBoxEvent = null;
			}
		}
	}

	public void DoBtnNo()
	{
		m_MsgBoxPanel.SetActive(false);
		if (onMsgBoxEvent != null)
		{
			if (onMsgBoxEvent(false))
			{
				onMsgBoxEvent = null;
			}
		}
	}

	public void DoBtnOk()
	{
		m_MsgOkBox.SetActive(false);
		if (onOkBoxEvent != null)
		{	
			if(onOkBoxEvent())
			{
				onOkBoxEvent = null;
			}
		}
	}

	/// <summary>
	/// Hides the OK, yes/no and input panels. The waiting box and money box are left as they are.
	/// </summary>
	public void ClearAllMsgBox()
	{
		m_MsgOkBox.SetActive(false);
		m_MsgBoxPanel.SetActive(false);
		m_inputBoxPanel.SetActive(false);

		// Every box opener calls ClearAllMsgBox first, so a new box drops any handler still
		// waiting from the one before.
		if (onMsgBoxEvent != null)
		{
			onMsgBoxEvent = null;
		}
		if (onOkBoxEvent != null)
		{
			onOkBoxEvent = null;
		}
	}

	public static void DoMessageBox(string showContent, string btnYes, string btnNo, MsgBoxResultHandler handler, bool B_quickteam = false)
	{
		if (Instance != null)
		{
			Instance.ClearAllMsgBox();
			// Quick-team layout spreads the buttons to ±160 on x, where the normal layout uses
			// ±100. A null button label falls back to the UIYES or UINO string.
			if (B_quickteam)
			{
				if (Instance.m_QuickTeam != null)
				{
					Instance.m_QuickTeam.SetActive(true);
				}
				Instance.m_QuickTeam.transform.localPosition = new Vector3(0, -110, -10);
				if (Instance.m_Yes != null)
				{
					Instance.m_Yes.GetComponent<MessageBoxButton>().SetText(btnYes==null?GameConfig.GetString("UIYES"):btnYes);
					Instance.m_Yes.transform.localPosition = new Vector3(-160, -110, -10);
				}

				if (Instance.m_No != null)
				{
					Instance.m_No.GetComponent<MessageBoxButton>().SetText(btnNo == null?GameConfig.GetString("UINO"):btnNo);
					Instance.m_No.transform.localPosition = new Vector3(160, -110, -10);
				}
			}
			else
			{
				if (Instance.m_QuickTeam != null)
				{
					Instance.m_QuickTeam.SetActive(false);
				}
				if (Instance.m_Yes != null)
				{
					Instance.m_Yes.GetComponent<MessageBoxButton>().SetText(btnYes == null ? GameConfig.GetString("UIYES") : btnYes);
					Instance.m_Yes.transform.localPosition = new Vector3(-100, -110, -10);
				}

				if (Instance.m_No != null)
				{
					Instance.m_No.GetComponent<MessageBoxButton>().SetText(btnNo == null ? GameConfig.GetString("UINO") : btnNo);
					Instance.m_No.transform.localPosition = new Vector3(100, -110, -10);
				}
			}
			Instance.m_txtContent.text = showContent;
			// ClearAllMsgBox has already set onMsgBoxEvent to null, so a null handler leaves the
			// box without one.
			if (handler != null)
			{
				Instance.onMsgBoxEvent = handler;
			}
			Instance.m_MsgBoxPanel.SetActive(true);
		}
	}
	public static void DoMessageBox(string showContent, MsgBoxResultHandler handler , bool B_quickteam = false)
	{
		DoMessageBox(showContent,null,null,handler, B_quickteam);
	}

	public static void ShowWaitingBox(string showContent)
	{
         if (Instance != null)
		{
			Instance.ClearAllMsgBox();
			Instance.m_waitingBoxExit.SetActive(true);
			Instance.m_waitingBoxPanel.SetActive(true);
			Instance.m_txtWaitingBox.text = showContent;
		}
	}

	public static void HideWaitingBox()
	{
		if (Instance != null)
		{
			Instance.m_waitingBoxPanel.SetActive(false);
			// Stops the quick-team countdown too, so hiding the waiting box ends any RepeatTiming
			// ticks.
			Instance.CancelInvoke("RepeatTiming");
		}
	}

	public static void DoInputBox(string showContent, InputBoxResultHandler handler, string buttonContent, string defaultString = "",INPUT_TYPE type = INPUT_TYPE.NullType, int maxChar = 0)
	{
		if (Instance != null)
		{
			Instance.ClearAllMsgBox();
			Instance.m_inputBoxPanel.SetActive(true);
			Instance.m_txtInputBox.text = showContent;
			Instance.m_inputBox.text = defaultString;
			Instance.m_txtInputButton.text = buttonContent;
			// Assigning inside the class replaces any earlier subscribers, so only this handler
			// gets the result.
			Instance.onInputBoxEvent = handler;
			InputState statues = Instance.m_inputBox.GetComponent<InputState>();
			if(statues != null)
			{
				statues.setInputType(type);
			}
			UIInput input = Instance.m_inputBox.GetComponent<UIInput>();
			if(input != null)
			{
				input.maxChars = maxChar;
			}
			
		}
	}

	/// <summary>
	/// Instance overload for the input box buttons. It passes the typed text to the handler with
	/// the yes/no choice.
	/// </summary>
	public void DoInputBox(bool bYes)
	{
		m_inputBoxPanel.SetActive(false);
		if (onInputBoxEvent != null)
		{
			if (onInputBoxEvent(bYes,m_inputBox.text))
			{
				onInputBoxEvent = null;
			}
		}
	}

	public static void DoMessageOKBox(string showContent, OkBoxResultHandler handler = null)
	{
		if (Instance != null)
		{
			Instance.ClearAllMsgBox();
			Instance.m_txtOkBox.text = showContent;
			Instance.m_MsgOkBox.SetActive(true);
			// The handler is optional; DoBtnOk checks for null before calling it.
			Instance.onOkBoxEvent = handler;
		}
	}


	public void DoNotEnoughMoneyBox(int nNeedMoney)
	{
		m_bIsGold = true;
		m_nNeedMoney = nNeedMoney;
        // Integer division plus one. For example, a need of 30000 gives 30000/20000+1 = 2 bags,
        // shown as 200 VIP gold for 40000 gold.
        needBagNum = m_nNeedMoney / GoldNumByVipGold + 1;
        m_notEnoughMoneyBoxContent.text = string.Format(GameConfig.GetString("QUICKPAYGOLD"), m_nNeedMoney, needBagNum * vipGoldToBag, needBagNum * GoldNumByVipGold);
		m_notEnoughMoneyBox.SetActive(true);
	}

	public void DoNotEnoughVipGold()
	{
		m_bIsGold = false;
		m_notEnoughMoneyBoxContent.text = GameConfig.GetString("QUICKPAYVIPGOLD");
		m_notEnoughMoneyBox.SetActive(true);
	}

	public void NotEnoughMoneyConfirm()
	{
		if (m_bIsGold)
		{
            // If the bags cost more VIP gold than the hero has, the box switches text to the VIP
            // gold top-up and stays open, since the return skips the close below.
            if (needBagNum * vipGoldToBag > Hero.MyHero.VipGold)
            {
				DoNotEnoughVipGold();
				return;
            }
            Game.Instance.RequestBuyGoodByBaseID(777777, needBagNum);
        }
		else
		{
			// Payment only starts while a PublicZoneController is present; otherwise an OK box
			// with the LBL_ONLYPUBLICCANPAY message is shown.
			if(PublicZoneController.Instance != null)
			{
				AppServerController.Instance.Pay();
			}
			else
			{
				DoMessageOKBox(GameConfig.GetString("LBL_ONLYPUBLICCANPAY"));
			}
		}
		m_notEnoughMoneyBox.SetActive(false);
	}

	public void CloseNotEnoughMoneyBox()
	{
		m_notEnoughMoneyBox.SetActive(false);
	}

	/// <summary>
	/// Fixed single-bag offer. The price starts at 100 and is discounted by VIP level: level 7
	/// gives 90, level 10 gives 80, and any level below 6 stays at 100.
	/// </summary>
	public void DoNotEnoughMoneyBox()
	{
		m_bIsGold = true;
		float nMoney = 100;
		if (Hero.MyHero.VipLevel >= 6 && Hero.MyHero.VipLevel < 9)
		{
			nMoney *= 0.9f;
		}
		else if (Hero.MyHero.VipLevel >= 9)
		{
			nMoney *= 0.8f;
		}

		m_notEnoughMoneyBoxContent.text = string.Format(GameConfig.GetString("NOT_ENOUGH_MONEY"), nMoney);
		// m_nNeedMoney is left as it was, so a confirm checks one bag's 100 VIP gold against the
		// hero's balance.
		needBagNum = 1;
		m_notEnoughMoneyBox.SetActive(true);
	}

	public int QuickTeamPartnerNum
	{
		get
		{
			return m_QuickTeamPartnerNum;
		}
		set
		{
			m_QuickTeamPartnerNum = value;
		}
	}

	int m_countingTime = 1;
	public int LeaderID
	{
		get
		{
			return m_LeaderID;
		}
		set
		{
			m_LeaderID = value;
		}
	}

	public void QuickTeamWaitingShow(int countingTime)
	{
		m_countingTime = countingTime;
		// The delay is 0, so the first tick runs at once. With 22 the box shows 21 down to 0 once
		// a second, and the tick after that asks the leader.
		Instance.InvokeRepeating("RepeatTiming", 0, 1.0f);
	}

	private void RepeatTiming()
	{
		if (m_countingTime > 0)
		{
			m_countingTime--;
			string second = string.Format(GameConfig.GetString("AU_SEC"), m_countingTime);
			// The partner line shows one less than QuickTeamPartnerNum.
			string showcontent = GameConfig.GetString("LBL_NOWPARTNER") + (QuickTeamPartnerNum - 1).ToString() + "\n" + GameConfig.GetString("LBL_SEARCHING") + "\n" + second;
			ShowWaitingBox(showcontent);
		}
		else
		{
			// Hiding the box also cancels the repeating invoke, so the prompt below is shown only
			// once per countdown.
			HideWaitingBox();
			DoMessageBox(string.Format(GameConfig.GetString("LBL_LESSFOURSTART"), QuickTeamPartnerNum), LeaderRequest_EnterLessFourPlayers);
		}
	}

	bool ReQuickTeam(bool bValue)
	{
		HideWaitingBox();
		// Yes starts a new 22-second wait. No clears the hero's search flag and sends a cancel
		// request for the stage chosen in the level selector.
		if (bValue)
		{
			QuickTeamWaitingShow(22);
		}
		else
		{
			Hero.MyHero.IsSearchingQuickTeam = false;
			Game.Instance.RequestQuickTeam(GameUILevelSelector.Instance.m_tryStartStoryID, OP_QUICK_TEAM.CANCEL_QUICK_TEAM);
		}
		return true;
	}

	bool LeaderRequest_EnterLessFourPlayers(bool bValue)
	{
		HideWaitingBox();
		// Yes asks the server to start the stage with the current party. No goes back to waiting
		// for another 22 seconds.
		if (bValue)
		{
			Game.Instance.RequestQuickTeam(GameUILevelSelector.Instance.m_tryStartStoryID, OP_QUICK_TEAM.APPLY_START_STAGE);
		}
		else
		{
			QuickTeamWaitingShow(22);
		}
		return true;
	}

	/// <summary>
	/// 设置
	/// </summary>
	public void SetMsgBoxPanel_OKBtnColliderSize(int x, int y)
	{
		// 原大小 (180 , 65)
		Transform OKBtn = m_MsgBoxPanel.transform.FindChild("Image_Button_Yes");
		// If the child named Image_Button_Yes is not found, the collider is left unchanged.
		if (OKBtn != null)
		{
			BoxCollider coll = OKBtn.GetComponent<BoxCollider>();
			// Only x and y come from the caller; depth is set to 0.
			coll.size = new Vector3(x, y, 0);
		}

	}

	/// <summary>
	/// 重置 OK按钮碰撞体大小
	/// </summary>
	public void SetMsgBoxPanel_OKBtnColliderSizeDefault()
	{
		// 原大小 (180 , 65)
		Transform OKBtn = m_MsgBoxPanel.transform.FindChild("Image_Button_Yes");
		if (OKBtn != null)
		{
			BoxCollider coll = OKBtn.GetComponent<BoxCollider>();
			// Sets back the size that SetMsgBoxPanel_OKBtnColliderSize may have changed.
			coll.size = new Vector3(180, 65, 0);
		}
	}

}
