/*
 * Runs the in-game chat box: it picks the channel a message is sent on, filters which channel's
 * history is shown, and throttles, checks and sends typed text. SendText is the entry point for
 * outgoing text. Plain text goes to NetSendChat, while text holding {uid} item tokens is first
 * sent as a request through SendEquipment. The server's reply comes back through LoadDictionary
 * and the multiplayer event queue to loadEquipment, which rewrites the tokens into item links and
 * then calls NetSendChat. Incoming and local lines are formatted in ShowAA, stored in the hero's
 * per-channel histories, and copied into both text lists when they match the channel being viewed
 * (m_showCh).
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class GameUIHUDChatBox : MonoBehaviour
{
	// 输入文本相关
	WG_share_data.ChannelInfo m_currentCh;			// 输入框的当前发言频道
	WG_share_data.ChannelInfo m_showCh;				// 显示频道，如果是0则全部显示
	
	// UI 组件对象
	public GameObject m_uiRoot;			//面板节点

	public UITextList m_lblShowText;

	public UITextList m_lblHideText;

	/// <summary>
	/// Whichever of the two input fields is active; setInputText swaps it and it is null until
	/// Start's first call.
	/// </summary>
	UIInput m_inputText;

	public UIInput m_OneselfInputText;					

	public UIInput m_NormalInputText;	

	public GameObject m_inputPanelShow;				//输入框显示面板
	public GameObject m_inputPanelHide;				//输入框隐藏面板
	public GameObject m_OneselfPanel;					//展开的输入框
	public GameObject m_NormalPanel;					//排列整齐的输入框

	string m_errorLen;

	public UICheckbox [] m_enabledCheckbox;

	public UILabel []m_uiLabelSet;								//左边上方频道设置标签

	public UILabel m_inputText_label;

	public UICheckbox []m_controlChatCheckbox;

	public UILabel[] m_chooseChannel;

	public UIPopupList m_popupList;

	public GameObject m_oneself_UI;

	string m_atten_inputName;

	string m_button_sure;												//按钮“确定”游戏语言

	public GameObject Panel_1;

	public UILabel oneSelfLabel;		//聊天框内显示密聊对象

	public GameObject chooseChannel;		//点击输入标签出现的框

	/// <summary>
	/// Index order must match m_bControlChat and m_controlChatCheckbox, since saveControlChat and
	/// Start pair them by index 0 to 6.
	/// </summary>
	private string[] m_sControlChatKey =			//聊天控制数据的存储名字
	{
		"SAV_CONTROLCHAT_WORLD",											// 世界
		"SAV_CONTROLCHAT_TEAM",												// 队伍
		"SAV_CONTROLCHAT_TROOPS",											// 军团
		"SAV_CONTROLCHAT_LEGION",											// 公会
		"SAV_CONTROLCHAT_LOCALE",											// 当前
		"SAV_CONTROLCHAT_TRADE",											// 交易
		"SAV_CONTROLCHAT_ONESELF"											// 密聊
	};

	string m_CH_head = string.Empty;

	string m_select_oneself_name = string.Empty;		//密聊对象的游戏ID

	bool m_bIsMin;

	/// <summary>
	/// Recent sent lines for up/down recall, capped at five by saveOldInput with the oldest at
	/// index 0.
	/// </summary>
	List<string> m_list_chatUp = new List<string>();

	bool m_refreshChatUp = true;

	bool[] m_bControlChat = new bool[7];

	string m_adorn_left = string.Empty;																//频道名字前的修饰
	string m_adorn_right = string.Empty;

	/// <summary>
	/// Time.time of the last world send; 0 means nothing sent yet, which skips the world cooldown
	/// check.
	/// </summary>
	float m_lastTime;
	/// <summary>
	/// Time.time of the last trade or team send, used for the fixed 5 second wait.
	/// </summary>
	float m_lastTime2;
	/// <summary>
	/// Time.time of the last locale, legion or troops send, used for the 1.5 second wait.
	/// </summary>
	float m_comLastTime;

	static GameUIHUDChatBox mInstance = null;

	public float yPosFix;
	List<string> mEquipment = new List<string>();
	/// <summary>
	/// Color tags indexed by item quality 0 to 5; loadEquipment maps any out-of-range quality to
	/// index 0.
	/// </summary>
	string[] EquipemntRGB = {
		"[ffffff]",
		"[3966a6]",
		"[ebcd59]",
		"[6e1086]",
		"[e25100]",
		"[0ac80a]"
	};
	/// <summary>
	/// Pending outgoing text kept between IsHaveEquipment and loadEquipment while the server
	/// answers the item request.
	/// </summary>
	string sendChatWord;
	/// <summary>
	/// Set by IsHaveEquipment when an item token is found and cleared by loadEquipment; while set,
	/// SendText sends nothing.
	/// </summary>
	bool IsSendEquipment;
	public bool b_popup = true;
	/// <summary>
	/// Last value received in LoadDictionary; for item indexes it is a comma-separated list that
	/// loadEquipment splits.
	/// </summary>
	string DictionaryWord;
	
	InvGameItem equipmentItem;
	
	/// <summary>
	/// Resting position of the collapsed input panel, cached in Start so popup can slide it away
	/// and back.
	/// </summary>
	static Vector3 hidpanel_pos;

	public static GameUIHUDChatBox Instance
	{
		get { return mInstance; }
	}
	 
	void initString()
	{
		m_atten_inputName = " " + GameConfig.GetString("UITestChinese");
		m_button_sure = GameConfig.GetString("UICONFIRM");
	}


	void Awake()
	{
		// Registers the singleton and subscribes to multiplayer events; OnDestroy undoes both so
		// the event never calls a destroyed box.
		mInstance = this;
		MultiplayManager.Instance.onMPEvent += MPEventFunction;
	}

	void OnDestroy()
	{
		mInstance = null;
		MultiplayManager.Instance.onMPEvent -= MPEventFunction;
	}

	/// <summary>
	/// Passing 1 selects the whisper input and any other value the normal one. The current text is
	/// copied into the field being switched to so typing is not lost. The null check covers the
	/// first call from Start, when no field is active yet.
	/// </summary>
	void setInputText(int textID)
	{
		if (textID == 1)
		{
			if (m_inputText)
			{
				m_OneselfInputText.text = m_inputText.text;
			}
			m_inputText = m_OneselfInputText;
			m_NormalPanel.SetActive(false);
			m_OneselfPanel.SetActive(true);
		}
		else
		{
			if (m_inputText)
			{
				m_NormalInputText.text = m_inputText.text;
			}
			m_inputText = m_NormalInputText;
			m_OneselfPanel.SetActive(false);
			m_NormalPanel.SetActive(true);
		}
	}
	
	/// <summary>
	/// Appends a {uid} token to the current input; IsHaveEquipment later looks for these braces to
	/// find items to link.
	/// </summary>
	public void setEquipmentInfo(int uid)
	{
		m_inputText.text += "{";
		m_inputText.text += uid.ToString();
		m_inputText.text += "}";
	}

	
	/// <summary>
	/// Persists each of the seven channel checkboxes as 1 or 0 under its key; Start reads them back
	/// with 0 as the default, so a missing key means unchecked.
	/// </summary>
	public void saveControlChat()
	{
		for (int i = 0; i < 7; i++)
		{
			m_bControlChat[i] = m_controlChatCheckbox[i].isChecked;
			if (m_bControlChat[i])
			{
				PlayerPrefs.SetInt(m_sControlChatKey[i], 1);
			}
			else
			{
				PlayerPrefs.SetInt(m_sControlChatKey[i], 0);
			}
		}
		PlayerPrefs.Save();
	}
	
	void Start()
	{
		// Start's order matters: setInputText must run before Select_1, because Select_1 reuses
		// the active input, and the adornment strings must be loaded before history is shown.
		b_popup = true;
		for (int i = 0; i < 7; i++)
		{
			// 读取配置
			int nTemp = 0;
			nTemp = PlayerPrefs.GetInt(m_sControlChatKey[i], 0);	
			if (nTemp == 1)
			{
				m_bControlChat[i] = true;
			}
			else
			{
				m_bControlChat[i] = false;
			}
			
			m_controlChatCheckbox[i].isChecked = m_bControlChat[i];
		}

		setInputText(0);
		SetMin(true);
		initString();

		m_errorLen = GameConfig.GetString("CHAT_TOO_LONG");

		m_oneself_UI.SetActive(false);
		chooseChannel.SetActive(false);

		Select_1();
		oneSelfLabel.text = m_select_oneself_name;
		//密聊

		m_popupList.items.Clear();
		// The popup list starts with only the prompt entry; choosing it in pullDownEvent opens the
		// name input box.
		m_popupList.items.Add(m_atten_inputName);
		//密聊

		m_adorn_left = GameConfig.GetString("UI_adorn_left");
		m_adorn_right = GameConfig.GetString("UI_adorn_right");

		setChannelEnabled();

		SetShowHideText(0);
		
		// Cached after setup so popup has a fixed base to offset from.
		hidpanel_pos = m_inputPanelHide.transform.localPosition;
	}

	//在密聊列表中添加到密聊的游戏ID
	void addOneselfName(string oneselfName)
	{
		if(!m_popupList.items.Contains(oneselfName))
		{
			m_popupList.items.Add(oneselfName);
		}
	}

	//设置聊天频道的颜色，黑字表示，取消选择
	public void setChannelEnabled()
	{
		//左边设置的聊天框
		for (int i = 0; i < 8; i++)
		{
			setLabelColor(i);
		}

		//右边选择聊天频道的框
		for (int i = 1; i < 8; i++)
		{
			setChooseInputChannelColor(i);
		}

		if (oneSelfLabel.text != string.Empty)
		{
			string temp = oneSelfLabel.text;
			oneSelfLabel.text = "[31ddef]" + temp + "[-]";
		}
	}


	/// <summary>
	/// Team and trade are greyed out outside a public zone, troops when the hero has no team, and
	/// legion when the guild ID is 0 or less. A greyed entry gets the fixed grey tag and its
	/// collider is turned off so it cannot be clicked, then the method returns. Any other entry
	/// gets its channel color and an enabled collider.
	/// </summary>
	void setChooseInputChannelColor(int ch)
	{
		switch(ch)
		{
		case (int)WG_share_data.ChannelInfo.TEAM:
			if (!MultiplayManager.Instance.IsPubZone)
			{
				m_chooseChannel[ch].text = "[888888]" + "[" + GameConfig.GetString("UI_CHANNEL" + ch.ToString()) + "]";
				m_chooseChannel[ch].GetComponent<Collider>().enabled = false;
				return;
			}
			break;
		case (int)WG_share_data.ChannelInfo.TROOPS:
			if (Hero.MyHero.GetHeroTeam() == null)
			{
				m_chooseChannel[ch].text = "[888888]" + "[" + GameConfig.GetString("UI_CHANNEL" + ch.ToString()) + "]";
				m_chooseChannel[ch].GetComponent<Collider>().enabled = false;
				return;
			}
			break;
		case (int)WG_share_data.ChannelInfo.LEGION:
			if(Hero.MyHero.MyGuild.GuildID <= 0)
			{
				m_chooseChannel[ch].text = "[888888]" + "[" + GameConfig.GetString("UI_CHANNEL" + ch.ToString()) + "]";
				m_chooseChannel[ch].GetComponent<Collider>().enabled = false;
				return;
			}
			break;
		case (int)WG_share_data.ChannelInfo.TRADE:
			if (!MultiplayManager.Instance.IsPubZone)
			{
				m_chooseChannel[ch].text = "[888888]" + "[" + GameConfig.GetString("UI_CHANNEL" + ch.ToString()) + "]";
				m_chooseChannel[ch].GetComponent<Collider>().enabled = false;
				return;
			}
			break;
		}
		if (m_chooseChannel[ch] != null)
		{
			m_chooseChannel[ch].text = WG_share_data.GetColorByChannelInfo((WG_share_data.ChannelInfo)ch) +
				"[" + GameConfig.GetString("UI_CHANNEL" + ch.ToString()) + "]";
			m_chooseChannel[ch].GetComponent<Collider>().enabled = true;
		}
	}

	//聊天框label上的字不同颜色，黑色表示未启用
	void setLabelColor(int ch)
	{
		if (m_enabledCheckbox[ch].enabled)
		{
			if (m_uiLabelSet[ch] != null)
			{
				m_uiLabelSet[ch].text = WG_share_data.GetColorByChannelInfo((WG_share_data.ChannelInfo)ch) + GameConfig.GetString("UI_CHANNEL" + ch.ToString()) + "[-]";
			}
		}
		else
		{
			if (m_uiLabelSet[ch] != null)
			{
				m_uiLabelSet[ch].text = "[888888]" + GameConfig.GetString("UI_CHANNEL" + ch.ToString()) + "[-]";
			}
		}
	}

	//把提交的聊天信息记录在一个存储器里，用的时候上下调用
	public void setRefreshChatUp(bool _flag)
	{
		m_refreshChatUp = _flag;
	}
	public bool getRefreshChatUp()
	{
		return m_refreshChatUp;
	}
	//保存输入过的聊天信息，后面用上下键调用
	void saveOldInput(string str)
	{
		m_refreshChatUp = true;
		if(m_list_chatUp.Count >= 5)
		{
			m_list_chatUp.RemoveAt(0);
		}
		if (m_list_chatUp.Count == 0)
		{
			m_list_chatUp.Add(str);
		}
		else if(str != m_list_chatUp[m_list_chatUp.Count-1])
		{
			m_list_chatUp.Add(str);
		}
	}

	/// <summary>
	/// Puts the stored line at index into the input; an index outside 0 to Count-1 does nothing.
	/// </summary>
	public void chatUpEvent(int index)
	{
		if (index >= 0 && m_list_chatUp.Count > index)
		{
			setChatInput(m_list_chatUp[index]);
		}
		
	}

	void setChatInput(string str)
	{
		m_inputText.text = str;
	}

	/// <summary>
	/// Returns the index of the newest stored line, so an empty list gives -1.
	/// </summary>
	public int getCurrentChatCount()
	{
		return m_list_chatUp.Count - 1;
	}


	//设置面板的显示和隐藏
	public void SetShow(bool bValue)
	{
		if (m_uiRoot.activeSelf != bValue)
		{
			m_uiRoot.SetActive(bValue);
			if (bValue)
			{
				SetMin(true);
			}

			if (bValue)
			{
				setChannelEnabled();
			}
		}
	}

	
	public void DoMinAndMax()
	{
		SetMin(!m_bIsMin);												//选最小化就缩小，选非就放大
	}

	/// <summary>
	/// true shows the collapsed panel and false the expanded one; expanding also refreshes channel
	/// colors. m_bIsMin records the choice for DoMinAndMax.
	/// </summary>
	public void SetMin(bool bValue)
	{
		if (bValue)
		{
			m_inputPanelShow.SetActive(false);
			m_inputPanelHide.SetActive(true);
		}
		else
		{
			m_inputPanelShow.SetActive(true);
			m_inputPanelHide.SetActive(false);
			setChannelEnabled();
		}

		m_bIsMin = bValue;
	}

	public bool CheckCheat(string text)
	{
		return false;
	}

	/// <summary>
	/// On equal length the second string is returned.
	/// </summary>
	public static string checkLongerString(string a,string b)
	{
		if (a.Length > b.Length)
		{
			return a;
		}
		else
		{
			return b;
		}
	}

	/// <summary>
	/// Each check returns early, so a message is sent only if it passes all of them. World chat
	/// needs the VIP world-chat power unless the hero has a GM level, and flag becomes the world
	/// cooldown in seconds.
	/// </summary>
	public void SendText()
	{
		
		if (m_inputText.text.Length <= 0)
		{
			return;
		}

		if (m_currentCh == WG_share_data.ChannelInfo.WORLD)
		{
			int flag = -1;
			if (!GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_WORLDCHAT, out flag))
			{
				if (Hero.MyHero.nGMLevel == 0)
				{
					ShowAA(GameConfig.GetString("ID_ChatSystem_World_Vip"), 8, string.Empty, string.Empty, 0);
					return;
				}
			}
			
			// Remaining wait is shown as whole seconds: with flag 10, a last send at 100 and now
			// 104, time is (int)(10 - 104 + 100) = 6.
			if (m_lastTime != 0 && (Time.time - m_lastTime < flag))
			{
				int time = (int)(flag - Time.time + m_lastTime);
				ShowAA(string.Format(GameConfig.GetString("ID_ChatSystem_World_Wait"), time), 8, string.Empty, string.Empty, 0);
				return;
			}
		}

		// Trade and team share one fixed 5 second wait: with the last send at 50 and now 52.3, the
		// message says 2.
		if (m_lastTime2 != 0 && (Time.time - m_lastTime2 < 5))
		{
			if (m_currentCh == WG_share_data.ChannelInfo.TRADE || m_currentCh == WG_share_data.ChannelInfo.TEAM)
			{
				int time = (int)(5 - Time.time + m_lastTime2);
				ShowAA(string.Format(GameConfig.GetString("ID_ChatSystem_World_Wait"), time), 8, string.Empty, string.Empty, 0);
				return;
			}
		}

		if (m_currentCh == WG_share_data.ChannelInfo.LOCALE || m_currentCh == WG_share_data.ChannelInfo.LEGION || m_currentCh == WG_share_data.ChannelInfo.TROOPS)
		{
			// The stamp is updated as soon as this check passes, so a later rejection for length
			// still starts the 1.5 second wait.
			if (m_comLastTime != 0 && (Time.time - m_comLastTime < 1.5f))
			{
				ShowAA(GameConfig.GetString("ID_ChatSystem_Message_Warning"), 8, string.Empty, string.Empty, 0);
				return;
			}

			m_comLastTime = Time.time;
		}

		int count = m_inputText.text.Length;
		if (count <= 0)
		{
			return;
		}


		// Over 70 characters the input is cut to its first 70 and not sent, so the user sees the
		// shortened text and must send again.
		if (count > 70)
		{
			ShowAA(m_errorLen, 8, string.Empty, string.Empty, 0);
			m_inputText.text = m_inputText.text.Substring(0, 70);
			return;
		}
		// Typing FPS toggles the frame-rate display and is still sent as a normal message.
		if (m_inputText.text == "FPS")
		{
			DisplayFPS.display = !DisplayFPS.display;
		}

		if (CheckCheat(m_inputText.text))
		{
			return;
		}

		string text = m_inputText.text;
		if (text != string.Empty && !IsSendEquipment)
		{
			
			
			// Every [ becomes *, so typed text cannot add bracket tags to the color-tagged lines
			// built in ShowAA.
			m_inputText.text = text.Replace("[", "*");
			if(!IsHaveEquipment(m_inputText.text))
			{
				NetSendChat(m_inputText.text);
				
				saveOldInput(m_inputText.text);
				m_inputText.text = string.Empty;
				
				// Cooldown stamps are set only after a real send; for item messages loadEquipment
				// sets them once the server reply arrives.
				if (m_currentCh == WG_share_data.ChannelInfo.WORLD)
				{
					m_lastTime = Time.time;
				}
				else if (m_currentCh == WG_share_data.ChannelInfo.TRADE || m_currentCh == WG_share_data.ChannelInfo.TEAM)
				{
					m_lastTime2 = Time.time;
				}
			}
			else
			{
				SendEquipment();
			}
		}
	}

	/// <summary>
	/// Skips scrolling for 3 seconds after the user last pressed the drag panel, so manual
	/// scrolling is not undone.
	/// </summary>
	public void ScrollToEnd()
	{
		//在滚动区域最后时不自动滚动
		UIDraggablePanel chatDragPanel = Panel_1.GetComponent<UIDraggablePanel>();
		if (chatDragPanel == null)
		{
			return;
		}
		float l = 3;
		if (chatDragPanel.mLastPressTime != 0 && (Time.time - chatDragPanel.mLastPressTime) < l)
		{
			return;
		}

		//计算标准的滚动高度
		float lineHeight = m_lblShowText.textLabel.cachedTransform.localScale.y + m_lblShowText.textLabel.lineHeightOffset + m_lblShowText.textLabel.font.verticalSpacing * 2;
		float height = m_lblShowText.GetTotalLinesNum() * lineHeight;
		//当超过最大的行数时，就立刻设成最大的行数，防止错位
		if (height > m_lblShowText.maxHeight)
		{
			// Example: line height 20 and maxHeight 500 give (25 + 4) * 20 = 580.
			height = (Mathf.FloorToInt(m_lblShowText.maxHeight / lineHeight) + 4) * lineHeight;
		}

		//添加额外的字体间的偏移量，并且上推
		yPosFix = m_lblShowText.textLabel.lineHeightOffset + m_lblShowText.textLabel.font.verticalSpacing * 2;
		Vector4 clipRange = new Vector4(263.0f, 276.0f, 750.0f, 500.0f);
		// The clip rectangle moves down by the same amount the panel moves up in the next lines,
		// which keeps the newest lines inside the visible window.
		clipRange.y -= height + yPosFix;

		Panel_1.GetComponent<UIPanel>().clipRange = clipRange;
		Panel_1.transform.localPosition = new Vector3(-280, height + yPosFix, 0);

		SpringPanel panel = Panel_1.GetComponent<SpringPanel>();

		if (panel != null)
		{
			// The spring target is set to the same position so the spring does not pull the panel
			// back; Press(false) then ends any drag in progress.
			Panel_1.GetComponent<SpringPanel>().target = new Vector3(-280, height + yPosFix, 0);

			//停止这些SpringPanel的移动
			chatDragPanel.Press(false);
		}
	}

	

	/// <summary>
	/// 发送聊天信息
	/// </summary>
	void NetSendChat(string tx)
	{
		// Whispers with a chosen target are echoed locally by oneselfLocalInfo.
		if (m_currentCh == WG_share_data.ChannelInfo.ONESELF)
		{
			oneselfLocalInfo(tx);
		}

		// Locale, trade, team and troops messages are shown locally at once through ShowAA, with
		// the sender name given a GM title prefix for GM levels 1 and 2. World and legion messages
		// are not echoed here.
		if (m_currentCh == WG_share_data.ChannelInfo.LOCALE || m_currentCh == WG_share_data.ChannelInfo.TRADE ||
		    m_currentCh == WG_share_data.ChannelInfo.TEAM  || m_currentCh == WG_share_data.ChannelInfo.TROOPS)
		{
			string gmStr = Hero.MyHero.HeroName;
			if (Hero.MyHero.nGMLevel == 1)
			{
				string gmLevel1 = string.Format(GameConfig.GetString("TITLE_GM_LEVEL1"));
				gmStr = gmLevel1 + gmStr;
			}
			else if (Hero.MyHero.nGMLevel == 2)
			{
				string gmLevel2 = string.Format(GameConfig.GetString("TITLE_GM_LEVEL2"));
				gmStr = gmLevel2 + gmStr;
			}

			ShowAA(tx, (byte)m_currentCh, gmStr, string.Empty, 0);
		}

		//------本地聊天端口的处理   begin

		Dictionary<byte, object> parameter = new Dictionary<byte, object>();
		parameter.Add((byte)0, (int)m_currentCh);
		parameter.Add((byte)1, tx);
		parameter.Add((byte)2, Hero.MyHero.HeroName);
		parameter.Add((byte)3, m_select_oneself_name);

		ChatSystemMain.Instance.SendCmd(parameter);

		//------end
	}

	//频道左下角的选择
	public void Select_1()
	{
		chooseChannel.SetActive(false);
		m_oneself_UI.SetActive(false);
		m_currentCh = WG_share_data.ChannelInfo.WORLD;
		m_CH_head = GameConfig.GetString("UI_CHANNEL" + (int)m_currentCh);
		m_inputText_label.text = WG_share_data.GetColorByChannelInfo(m_currentCh)  +  "[" + m_CH_head + "][-]";
		setInputText(0);
	}

	public void Select_2()
	{
		chooseChannel.SetActive(false);
		m_oneself_UI.SetActive(false);
		m_currentCh = WG_share_data.ChannelInfo.TEAM;
		m_CH_head = GameConfig.GetString("UI_CHANNEL" + (int)m_currentCh);
		m_inputText_label.text = WG_share_data.GetColorByChannelInfo(m_currentCh)  +  "[" + m_CH_head + "][-]";
		setInputText(0);
	}

	public void Select_3()
	{

		chooseChannel.SetActive(false);
		m_oneself_UI.SetActive(false);
		m_currentCh = WG_share_data.ChannelInfo.TROOPS;
		m_CH_head = GameConfig.GetString("UI_CHANNEL" + (int)m_currentCh);
		m_inputText_label.text = WG_share_data.GetColorByChannelInfo(m_currentCh)  +  "[" + m_CH_head + "][-]";
		setInputText(0);
	}

	public void Select_4()
	{
		chooseChannel.SetActive(false);
		m_oneself_UI.SetActive(false);
		m_currentCh = WG_share_data.ChannelInfo.LEGION;
		m_CH_head = GameConfig.GetString("UI_CHANNEL" + (int)m_currentCh);
		m_inputText_label.text = WG_share_data.GetColorByChannelInfo(m_currentCh)  +  "[" + m_CH_head + "][-]";
		setInputText(0);
	}

	public void Select_5()
	{
		chooseChannel.SetActive(false);
		m_oneself_UI.SetActive(false);
		m_currentCh = WG_share_data.ChannelInfo.LOCALE;
		m_CH_head = GameConfig.GetString("UI_CHANNEL" + (int)m_currentCh);
		m_inputText_label.text = WG_share_data.GetColorByChannelInfo(m_currentCh) + "[" + m_CH_head + "][-]";
		setInputText(0);
	}

	public void Select_6()
	{
		chooseChannel.SetActive(false);
		m_oneself_UI.SetActive(false);
		m_currentCh = WG_share_data.ChannelInfo.TRADE;
		m_CH_head = GameConfig.GetString("UI_CHANNEL" + (int)m_currentCh);
		m_inputText_label.text = WG_share_data.GetColorByChannelInfo(m_currentCh) + "[" + m_CH_head + "][-]";
		setInputText(0);
	}

	public void Select_7()
	{
		chooseChannel.SetActive(false);
		// Only the whisper channel opens the target picker, switches to the whisper input, clears
		// its text and shows the current target.
		m_oneself_UI.SetActive(true);
		m_currentCh = WG_share_data.ChannelInfo.ONESELF;
		m_CH_head = GameConfig.GetString("UI_CHANNEL" + (int)m_currentCh);
		m_inputText_label.text = WG_share_data.GetColorByChannelInfo(m_currentCh) + "[" + m_CH_head + "][-]";
		setInputText(1);
		m_inputText.text = string.Empty;
		oneSelfLabel.text = "[31ddef]" + m_select_oneself_name + "[-]"; 
	}

	/// <summary>
	/// Channel 8 has no case in SetShowHideText, so this view starts empty and fills only with new
	/// lines that ShowAA shows for every view.
	/// </summary>
	public void Select_system(bool bSelected)
	{
		if (bSelected)
		{
			chooseChannel.SetActive(false);
			SetShowHideText(8);
		}
	}

	public void Select_all(bool bSelected)
	{
		if (bSelected)
		{
			chooseChannel.SetActive(false);
			SetShowHideText(0);
		}
	}

	public void Select_world(bool bSelected)
	{
		if (bSelected)
		{
			Select_1();
			SetShowHideText(1);
		}
	}

	public void Select_local(bool bSelected)
	{
		if (bSelected)
		{
			Select_5();
			SetShowHideText(5);
		}
	}

	//对输入内容进行检查
	bool getString(bool yes, string str)
	{
		if (yes && !str.StartsWith(" ") && !str.Contains(" ") && str != string.Empty)
		{
			setOneself(str);
		}
		return true;
	}


	//----------------------------------------------------------------///密聊************
	public void Select_oneself(bool bSelected)
	{
		if (bSelected)
		{
			Select_7();
			SetShowHideText(7);
		}
	}

	//弹出框里执行的操作
	public void pullDownEvent(string _str)
	{
		m_select_oneself_name = _str;
		if (_str == m_atten_inputName)
		{
			GameUIMessageBox.DoInputBox(m_atten_inputName, getString, m_button_sure, string.Empty, INPUT_TYPE.NullType, 16);
		}
	}

	/////////////军团///////
	public void Select_troops(bool bSelected)
	{
		if (bSelected)
		{
			if (Hero.MyHero.GetHeroTeam() != null)
			{
				Select_3();
			}
			SetShowHideText(3);
		}
	}
	public void Select_legion(bool bSelected)
	{
		if (bSelected)
		{
			if (Hero.MyHero.MyGuild.GuildID > 0)
			{
				Select_4();
			}
			SetShowHideText(4);
		}
	}
	public void Select_trade(bool bSelected)
	{
		if (bSelected)
		{
			if (MultiplayManager.Instance.IsPubZone)
			{
				Select_6();
			}
			SetShowHideText(6);
		}
	}
	public void Select_team(bool bSelected)
	{
		if (bSelected)
		{
			if (MultiplayManager.Instance.IsPubZone)
			{
				Select_2();
			}
			SetShowHideText(2);
		}
	}

	/// <summary>
	/// Expects "name|text"; input without '|' throws when str[1] is read. A name equal to the
	/// hero's own is blanked.
	/// </summary>
	void judgeTxt(string txt, ref string name, ref string say)
	{
		string[] str = txt.Split('|');
		string n = str[0];

		if (n == Hero.MyHero.HeroName)
		{
			n = string.Empty;
		}

		string t = str[1];

		name = n;
		say = t;
		
	}

	/// <summary>
	/// Channel numbers 0 to 8 map to a UI_CHANNEL string and anything else to "error".
	/// </summary>
	string getChatLabel(WG_share_data.ChannelInfo channel)
	{
		if ((int)channel >= 0 && (int)channel <= 8)
		{
			return GameConfig.GetString("UI_CHANNEL" + (int)channel);
		}
		return "error";
	}

	//在pulldown里添加项目，并且设置默认值
	public void setOneself(string roleName)
	{
		m_select_oneself_name = roleName;
		addOneselfName(roleName);
		m_popupList.selection = roleName;
	}

	//从server通过client接到的聊天消息的处理
	internal void ShowAA(string txt, byte channel, string sname, string starget, int nGMLevel = 0)
	{
		string text = txt;

		string strHead = string.Empty;
		string name = sname;
		string say = text;

		// Only the displayed text is passed through the sensitive-word filter; txt itself is kept
		// for channel 8 lines.
		say = SensitiveWords.filter(txt, false);

		string strGM = null;
		if (nGMLevel == 1)
		{
			strGM = string.Format(GameConfig.GetString("TITLE_GM_LEVEL1"));
		}
		else if (nGMLevel == 2)
		{
			strGM = string.Format(GameConfig.GetString("TITLE_GM_LEVEL2"));
		}

		//频道名称
		string strChannelInfo = m_adorn_left + getChatLabel((WG_share_data.ChannelInfo)channel) + m_adorn_right;

		switch (channel)
		{
		case (byte)5:
			strHead = "[ffffff]" + strChannelInfo;
			if (strGM != null)
			{
				strHead += "[31ddef]" + strGM;
			}
			strHead = strHead + "[31ddef][g00000]" + name + "[-]:[-][ffffff]" + say;
			Hero.MyHero.m_Chat5History.AddHistory(strHead);
			break;
		case (byte)1:
			strHead = "[ce7013]" + strChannelInfo;
			if (strGM != null)
			{
				strHead += "[31ddef]" + strGM;
			}
			strHead = strHead + "[31ddef][g00000]" + name + "[-]:[-][ffffff]" + say;
			//世
			Hero.MyHero.m_Chat1History.AddHistory(strHead);
			break;
		case (byte)7:
			// A whisper whose sender is this hero is not shown as chat; instead a FRDMSGOUTLINE
			// notice formatted with starget is shown on channel 8.
			if (sname == Hero.MyHero.HeroName)
			{
				Instance.ShowAA(string.Format(GameConfig.GetString("FRDMSGOUTLINE"), starget), 8, string.Empty, string.Empty, 0);
				return;
			}
			strHead = "[f064a5]" + strChannelInfo;
			if (strGM != null)
			{
				strHead += "[31ddef]" + strGM;
			}
			strHead = strHead + "[31ddef][g00000]" + name + "[-]:[-][ffffff]" + say;
			//密
			Hero.MyHero.m_Chat7History.AddHistory(strHead);
			break;
		case (byte)4:
			strHead = "[41b10a]" + strChannelInfo;
			if (strGM != null)
			{
				strHead += "[31ddef]" + strGM;
			}
			strHead = strHead + "[31ddef][g00000]" + name + "[-]:[-][ffffff]" + say;
			//公
			Hero.MyHero.m_Chat4History.AddHistory(strHead);
			break;
		case (byte)6:
			strHead = "[d4c912]" + strChannelInfo;
			if (strGM != null)
			{
				strHead += "[31ddef]" + strGM;
			}
			strHead = strHead + "[31ddef][g00000]" + name + "[-]:[-][ffffff]" + say;
			//交
			Hero.MyHero.m_Chat6History.AddHistory(strHead);
			break;
		case (byte)2:
			strHead = "[9865f6]" + strChannelInfo;
			if (strGM != null)
			{
				strHead += "[31ddef]" + strGM;
			}
			strHead = strHead + "[31ddef][g00000]" + name + "[-]:[-][ffffff]" + say;
			//组
			Hero.MyHero.m_Chat2History.AddHistory(strHead);
			break;
		case (byte)3:
			strHead = "[2461fa]" + strChannelInfo;
			if (strGM != null)
			{
				strHead += "[31ddef]" + strGM;
			}
			strHead = strHead + "[31ddef][g00000]" + name + "[-]:[-][ffffff]" + say;
			//军
			Hero.MyHero.m_Chat3History.AddHistory(strHead);
			break;
		case (byte)8:
			name = m_adorn_left + GameConfig.GetString("UI_CHANNEL" + channel) + m_adorn_right;
			say = txt;
			strHead = "[ff0000]" + name + ": " + say;
			Hero.MyHero.m_Chat1History.AddHistory(strHead);
			Hero.MyHero.m_Chat2History.AddHistory(strHead);
			Hero.MyHero.m_Chat3History.AddHistory(strHead);
			Hero.MyHero.m_Chat4History.AddHistory(strHead);
			Hero.MyHero.m_Chat5History.AddHistory(strHead);
			Hero.MyHero.m_Chat6History.AddHistory(strHead);
			Hero.MyHero.m_Chat7History.AddHistory(strHead);
			break;
		}

		if (name != string.Empty)
		{
			Hero.MyHero.m_Chat0History.AddHistory(strHead);
			if ((byte)m_showCh == (byte)channel || channel == 8 || m_showCh == 0)
			{
                m_lblHideText.Add(strHead);
                m_lblShowText.Add(strHead);

				ScrollToEnd();
			}
		}
	}

	//使用自己环境的时候，在自己的聊天记录上显示自己说的话
	void oneselfLocalInfo(string txt)
	{
		if (m_select_oneself_name != string.Empty)
		{
			string strChannelInfo = m_adorn_left +  getChatLabel(WG_share_data.ChannelInfo.ONESELF) + m_adorn_right;
			string oneselfSay = "[f064a5]" + strChannelInfo + GameConfig.GetString("UI_Chat_say2") + "[-][31ddef][g00000]"
				 + m_select_oneself_name + "[-][f064a5]" + GameConfig.GetString("UI_Chat_say3") + ": " + txt + "[-]";

			if (m_showCh == WG_share_data.ChannelInfo.ONESELF || m_showCh == 0)
			{
				m_lblHideText.Add(oneselfSay);
				m_lblShowText.Add(oneselfSay);
			}

			Hero.MyHero.m_Chat0History.AddHistory(oneselfSay);
			Hero.MyHero.m_Chat7History.AddHistory(oneselfSay);

			ScrollToEnd();
		}
	}

	//频道的设置，通过频道索引判断要显示出哪个的频道中的聊天内容
	void SetShowHideText(int channel)
	{
		m_showCh = (WG_share_data.ChannelInfo)channel;
		List<string> historys = null;
		int count = 0;
		m_lblHideText.Clear();
		m_lblShowText.Clear();
		switch (channel)
		{
		case 0:
			historys = Hero.MyHero.m_Chat0History.Historys;
			break;
		case 1:
			historys = Hero.MyHero.m_Chat1History.Historys;
			break;
		case 2:
			historys = Hero.MyHero.m_Chat2History.Historys;
			break;
		case 3:
			historys = Hero.MyHero.m_Chat3History.Historys;
			break;
		case 4:
			historys = Hero.MyHero.m_Chat4History.Historys;
			break;
		case 5:
			historys = Hero.MyHero.m_Chat5History.Historys;
			break;
		case 6:
			historys = Hero.MyHero.m_Chat6History.Historys;
			break;
		case 7:
			historys = Hero.MyHero.m_Chat7History.Historys;
			break;
		}
		count = historys != null ? historys.Count : 0;
		for (int i = 0; i < count; ++i)
		{
			m_lblHideText.Add(historys[i]);
			m_lblShowText.Add(historys[i]);
		}

		//在显示不同历史信息的时候，滑动条到最下。即使内容长度不改变
		ScrollToEnd();

	}

	/// <summary>
	/// 检查发送的聊天信息，是否有装备要发送
	/// </summary>
	bool IsHaveEquipment(string inputWord)
	{
		int beginPos = -1;
		bool isHave = false;
		sendChatWord = inputWord;
		mEquipment.Clear();
		for(int i=0;i<inputWord.Length;i++)
		{
			if(inputWord[i] == '{')
			{
				beginPos = i;
			}
			
			if(inputWord[i] == '}')
			{
				if(beginPos >= 0)
				{
					string str = inputWord.Substring(beginPos+1,i-beginPos-1);
					int uid = -1;
					int.TryParse(str,out uid);
					if(Hero.MyHero.HeroBackpack.GetItemByUID(uid) != null)
					{
						mEquipment.Add(str);
						beginPos = -1;
						isHave = true;
						IsSendEquipment = true;
					}
				}
			}
		}
		return isHave;
	}
	/// <summary>
	/// 发送聊天中要投资的装备。
	/// </summary>
	void SendEquipment()
	{
		string cmd = string.Empty;
		cmd = ((byte)m_currentCh).ToString();
		cmd += ";";
		for(int i = 0;i <mEquipment.Count; i++)
		{
			if(i != 0)
			{
				cmd+=",";
			}
			cmd+=mEquipment[i];
		}
		
		
		Dictionary<byte,object> par=new Dictionary<byte,object>();
		
		par.Add((byte)EQUIPINVEST_OP_CODE.OP_CLIENT_REQUIRE_RELEASE,cmd);
		Game.Instance.SendToServer(160,par,false);
	}
	/// <summary>
	/// 发送点击装备链接时，要查看的装备index
	/// </summary>
	public void SendCheckEquipment(int index)
	{
		Dictionary<byte,object> par=new Dictionary<byte,object>();
		par.Add((byte)EQUIPINVEST_OP_CODE.OP_CLIENT_REQUIRE_INVEST,index.ToString());
		Game.Instance.SendToServer(160,par,false);
	}

	/// <summary>
	/// An index reply stores the comma-separated indexes and queues UPDATE_CHATEQUIPMENT. An
	/// item-info reply must hold a Hashtable, which becomes equipmentItem, and queues
	/// UPDATE_CHATSHOWQUIPMENT for display.
	/// </summary>
	public void LoadDictionary(Dictionary<byte,object> dict)
	{
		foreach(var kvp in dict)
		{
			if(kvp.Key == (byte)EQUIPINVEST_OP_CODE.OP_EQUIP_INDEX)
			{
				DictionaryWord = kvp.Value.ToString();
				MultiplayManager.Instance.AddNewEvent(MPETypes.UPDATE_CHATEQUIPMENT);
			}
			
			if(kvp.Key == (byte)EQUIPINVEST_OP_CODE.OP_EQUIP_INFO)
			{
				DictionaryWord = kvp.Value.ToString();
				if(equipmentItem != null)
				{
					equipmentItem = null;
				}
				Hashtable value = (Hashtable)kvp.Value;
				equipmentItem = new InvGameItem();
				equipmentItem.LoadFromNetItem(value);
				MultiplayManager.Instance.AddNewEvent(MPETypes.UPDATE_CHATSHOWQUIPMENT);
			}
		}
	}
	
	void MPEventFunction(MPEventArgs args)
	{
		if(args.Type == MPETypes.UPDATE_CHATEQUIPMENT)
		{
			loadEquipment();
        }

        if (args.Type == MPETypes.UPDATE_CHATSHOWQUIPMENT)
        {
            GameUIEquipProperty.Instance.showitem(equipmentItem, false, false, GameUIEquipProperty.E_WHERE.E_NONE);
        }
	}
	
	/// <summary>
	/// Pairs each owned {uid} token in order with the next server index and replaces it with a
	/// quality-colored link holding the index padded to five digits (42 becomes 00042). Replace
	/// changes every copy of the same token at once. The raw token text is saved for recall before
	/// rewriting, then the message is sent and the cooldowns stamped as in SendText.
	/// </summary>
	void loadEquipment()
	{
		string[] indexArr = DictionaryWord.Split(',');
		int beginPos = -1;
		int index = 0;
		saveOldInput(sendChatWord);
		for(int i = 0; i< sendChatWord.Length;i++)
		{
			if(index >= indexArr.Length)
			{
				break;
			}
			
			if(sendChatWord[i] == '{')
			{
				beginPos = i;
			}
			
			if(sendChatWord[i] == '}')
			{
				if(beginPos >= 0)
				{
					{
						string strSend = string.Empty;
						string str = sendChatWord.Substring(beginPos+1,i-beginPos-1);
						int uid = -1;
						int.TryParse(str,out uid);
						InvGameItem equipment = Hero.MyHero.HeroBackpack.GetItemByUID(uid);
						if(equipment != null)
						{
							int indexResult = 0;
							int.TryParse(indexArr[index],out indexResult);
							string indexRes = string.Format("{0:D5}",indexResult);
							
							int itemQuality = equipment.ItemQuality<0 || equipment.ItemQuality >5?0:equipment.ItemQuality;	
							strSend = EquipemntRGB[itemQuality] + "[i" + indexRes +"]{" + equipment.name + "}[-][-]";
							beginPos = -1;
							string strReplace = "{" + str + "}";
							
							sendChatWord = sendChatWord.Replace(strReplace,strSend);
							index++;
						}
					}
				}
			}
		}
		IsSendEquipment = false;
		NetSendChat(sendChatWord);
		m_inputText.text = string.Empty;
		
		if (m_currentCh == WG_share_data.ChannelInfo.WORLD)
		{
			m_lastTime = Time.time;
		}
		else if (m_currentCh == WG_share_data.ChannelInfo.TRADE || m_currentCh == WG_share_data.ChannelInfo.TEAM)
		{
			m_lastTime2 = Time.time;
		}
	}
	/// <summary>
	/// 用于聊天框隐藏
	/// </summary>
	public void popup()
	{
		GameUIZone Instance = GameUIZone.Instance;
		
		if (b_popup)
		{
			Instance.popup_sprite.spriteName = "popup_close";
			
			m_inputPanelHide.GetComponent<SpringPosition>().target = new Vector3(hidpanel_pos.x,hidpanel_pos.y + 100,hidpanel_pos.z);
			Instance.functionpopup1.GetComponent<SpringPosition>().target = new Vector3(Instance.functionpopup_pos.x - 730,Instance.functionpopup_pos.y,Instance.functionpopup_pos.z);

			Instance.functionpopup2.GetComponent<SpringPosition>().target = new Vector3(Instance.functionpopup_pos.x,Instance.functionpopup_pos.y+350,Instance.functionpopup_pos.z);
		}
		else
		{
			Instance.popup_sprite.spriteName = "popup_open";
			
			m_inputPanelHide.GetComponent<SpringPosition>().target = hidpanel_pos;
			Instance.functionpopup1.GetComponent<SpringPosition>().target = Instance.functionpopup_pos;
			
			Instance.functionpopup2.GetComponent<SpringPosition>().target = Instance.functionpopup_pos;
		}
		m_inputPanelHide.GetComponent<SpringPosition>().enabled = true;
		Instance.functionpopup1.GetComponent<SpringPosition>().enabled = true;
		Instance.functionpopup2.GetComponent<SpringPosition>().enabled = true;
	}
	
	void popupfinish()
	{
		b_popup = !b_popup;
	}
}
