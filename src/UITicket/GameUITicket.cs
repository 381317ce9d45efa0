/*
 * Runs the end-of-level treasure box panel, where the player opens up to five boxes for gold or
 * VIP gold. Multiplayer events drive it: the first TICKET_GET after the panel shows carries the
 * packed box layout. Each later one carries the result of an opened box. A box opens in this
 * order: SelectTicket, then OpenMoneyDialog, then BeginTicket sends the request and plays an
 * effect. The reply goes to SetTicketResult, then ShowFinishWindow, GetItem and UIAwardPOnClose.
 * Shared state ties these together: m_nTicketType (0 until the layout arrives), m_nTicketTimes,
 * m_nPrice (the cost of the next box) and m_Tickets (nonzero means still closed).
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 宝箱
/// </summary>
public class GameUITicket : MonoBehaviour
{
	// CONSTS
	private const int MAX_TICKETS_NUM = 5;
    /// <summary>
    /// Prices above this value are gold costs, stored as the price minus GOLD_RULE, so 1005000
    /// means 5000 gold. Prices at or below it are VIP gold amounts.
    /// </summary>
    private const int GOLD_RULE = 1000000;
    private const int vipGlodToBag = 100;//vip勾1个的包裹数
    private const int GlodNumByVipGlod = 20000;//vip勾可转换的金币
    /// <summary>
    /// Indexed by box type minus one, so types 1..6 map to these six names.
    /// </summary>
    private readonly string[] boxName = { "WoodBox", "IronBox", "CopperBox", "SilverBox", "GoldBox", "DiamondsBox" };

	// VARS
	public GameObject m_uiRoot;
	public GameObject m_ItemBox;
	public UISprite spItem;
	public UILabel lblItemName;
	public UILabel lblItemNum;
	public UILabel lblGoldNum;
	public UILabel lblVipGoldNum;
	public UISprite spPrice;
	public UIWidget background;
    public UILabel lblRate;
	public UILabel txtTicketPrice;
	public TicketBoxButton[] ticketBox;
	public ScoreButton m_btnClose;
	
	private int 		m_nTicketTimes;
	private int 		m_nTicketType;
	private int 		m_nGameLevel;
	/// <summary>
	/// One box type per position, filled from the packed layout. An entry is set to 0 once that box
	/// has been opened, and SelectTicket rejects positions holding 0.
	/// </summary>
	private int[]		m_Tickets;
	private int 		m_curItemID;
	private int 		m_curItemNumber;
	private bool		m_bTicketing;	// 是否正不知票可以关闭
	private int			m_nBoxPosition;	// 用户选择宝箱的位置
	private int 		m_nPrice;	// 宝箱价格
	/// <summary>
	/// Position where the opening effect is spawned, saved by SelectTicket for BeginTicket.
	/// </summary>
	private float 		m_fx;
	private float 		m_fy;
	public UILabel m_lblManual;
	
	
	// SINGLETON
	private static GameUITicket mInstance;
	public static GameUITicket Instance
	{
		get { return mInstance; }
	}
	
	
	// MONOBEHAVIOUR
	void Awake()
	{
		mInstance = this;
		
		m_nGameLevel = 0;
		m_bTicketing = false;
		m_nPrice = 0;
        lblRate.text = GameConfig.GetString("RESULTITLE");
	}
	
	void Start()
	{
		m_nTicketTimes = 0;
		m_nTicketType = 0;	// 如果票没有显示出来可以靠这个判断数据是否显示出来
		m_uiRoot.SetActive(false);
		m_ItemBox.SetActive(false);
		
		m_lblManual.enabled = false;
		
		// Allocated only if not already set; every entry starts at 0, so every box counts as
		// opened until the layout arrives.
		if (m_Tickets == null)
		{
			m_Tickets = new int[MAX_TICKETS_NUM];
			for (int i = 0; i < MAX_TICKETS_NUM; ++i)
				m_Tickets[i] = 0;
		}

		// Subscribed here and removed in OnDestroy, so events reach only the live instance.
		MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
	}
	
	void OnDestroy()
	{
		mInstance = null;
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
	}

	public void ShowManual()
	{
		m_lblManual.enabled = true;
		m_lblManual.text = GameConfig.GetString("TICKET_MANUAL");
	}
	
	
	// EVENTS
	private void OnMPEventHandler(MPEventArgs args)
	{
		switch (args.Type)
		{
				// receive ticket
			case MPETypes.TICKET_GET:
			{
				// Params are reordered: [0] price, [1] box type, [2] item id, [3] count.
				SetTicketResult((int)args.Params[1], (int)args.Params[2], (int)args.Params[3], (int)args.Params[0]);
				break;
			}
			// 小部位置不够，购买成功，继续翻
			case MPETypes.SHOPBUY_ITEM_OK:
			{
                BeginTicket(true);
				break;
			}
            case MPETypes.SHOPBUY_ITEM_FAIL:
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGSHOPBUYFAIL"), null);
                break;
            }
		}
	}
	
	
	// PROCESS
	private void ShowFinishWindow()
	{
		m_ItemBox.SetActive(true);

		m_bTicketing = false;
        // The item comes from the backpack's temporary area, keyed by the id from the last result.
        InvGameItem gitem = Hero.MyHero.HeroBackpack.GetTempItem(m_curItemID);
		ItemBase iBase = gitem.baseItem;
		spItem.atlas = iBase.iconAtlas;
		spItem.spriteName = iBase.iconName;
        spItem.MakePixelPerfect();
		
		lblItemName.text = iBase.name;
		background.color = iBase.iconColor;

		// item number
		if(m_curItemNumber > 1)
		    lblItemNum.text = "* " + m_curItemNumber.ToString();
		else
			lblItemNum.text = string.Empty;
		
		// Re-enables the close button that BeginTicket disabled while the box was opening.
		m_btnClose.SetDisable(false);
	}

	/// <summary>
	/// Shows the grade, the current balances and the panel root. The manual text appears 5.5
	/// seconds later through a by-name Invoke.
	/// </summary>
	public void OOTest()
	{
		SetScore(GameUIScore.Instance.GetScoreString());
		lblGoldNum.text = Hero.MyHero.Gold.ToString();
		lblVipGoldNum.text = Hero.MyHero.VipGold.ToString();
		m_uiRoot.SetActive(true);
		Invoke("ShowManual", 5.5f);
	}

	private void SetTicketResult(int nTicketType, int nItemID, int nCount, int nPrice)
	{
		// A type of 0 means the layout has not arrived yet, and the layout is only applied while
		// the panel is visible. In that message nItemID holds the packed box types rather than an
		// item.
		if (m_nTicketType == 0)
		{
			// 宝箱界面已经打开，设置宝箱里面的物品，刷新剩余宝箱显示
			if (m_uiRoot.activeSelf)
			{
                int nGameID = Hero.MyHero.CurStoryID;
                m_nGameLevel = GameConfig.Instance.StorymodeDB.GetGameLevelByID(nGameID);
				m_nTicketType = nItemID;
				CreateTicket(nItemID);
				// Starts at 1 so the first opening counts as free: OpenMoneyDialog skips the
				// dialog when the price is 0 and times is 1.
				m_nTicketTimes = 1;
				for (int i = 0; i < ticketBox.Length; ++i)
					ticketBox[i].Refresh();
			}
		}
		else
		{
			m_curItemID = nItemID;
			m_curItemNumber = nCount;
			
			// 进入主界面显示宝箱或者翻下一张
			++m_nTicketTimes;			// 多打开一个宝箱
			m_nTicketType = nTicketType;
			m_nPrice = nPrice;

			// Replaces the chosen box's sprite with the icon for the type the server revealed.
			ticketBox[m_nBoxPosition].bakground.spriteName = GetIconString(m_nTicketType - 1);
			
			if (m_nTicketTimes <= MAX_TICKETS_NUM)
			{
				m_lblManual.text = GameConfig.GetString("TICKET_MANUAL_NEXT");
			}
			else
			{
				m_lblManual.text = GameConfig.GetString("TICKET_MANUAL_LAST");
			}

			lblGoldNum.text = Hero.MyHero.Gold.ToString();
			lblVipGoldNum.text = Hero.MyHero.VipGold.ToString();
			// Holds the finish window until 3 seconds after the effect started. For example, an
			// effect at t=10 and a reply at t=11.2 gives a 1.8 s delay. If the effect never
			// loaded, the start time keeps its earlier value.
			float time = 3f - (Time.time - m_startEffectTime);
			if (time > 0)
			{
				Invoke("ShowFinishWindow", time);
			}
			else
			{
				ShowFinishWindow();
			}
		}
	}
	
	// display the ticket when player select the ticket box
	public bool SelectTicket(int nBoxPos, float x, float y)
	{
		// 已经翻过的宝箱不可再翻
		if( m_Tickets[nBoxPos] == 0) return false;
		
		// if ticketing. not allow to click another.
		if (m_bTicketing)
			return false;
		
		if (m_ItemBox.activeSelf)
			return false;
		
		m_nBoxPosition = nBoxPos;
		m_fx = x;
		m_fy = y;
		
		// popup to display how many resource will spend
		if (!HaveEnoughMoney())
		{
			return false;
		}
		OpenMoneyDialog();
		return true;
	}
	
	public bool BeginTicket(bool pay)
	{
		if (!m_uiRoot.activeSelf) return false;

		// The message box callback passes the player's choice as pay. On cancel nothing starts,
		// but the method still returns true.
		if(pay)
		{
			m_bTicketing = true;
            // The server answers with TICKET_GET, which lands in SetTicketResult.
            Game.Instance.RequestGetTicketPrice(m_nGameLevel, m_nTicketTimes);
			StartCoroutine(LoadTicketEffect(m_fx, m_fy));
			m_btnClose.SetDisable(true);
			return true;
		}
		return true;
	}
	
	public void GetItem()
	{
        InvGameItem gitem = Hero.MyHero.HeroBackpack.GetTempItem(m_curItemID);

		if (gitem == null)
		{
			print("GameUiTicket GetItem null " + m_curItemID);
			return;
		}

		// The stack size is set from the count the server sent before the item is handed over.
		gitem.CountOfStack = m_curItemNumber;
		// With a full backpack, the item goes to the award panel with this object as its receiver,
		// and only the item box is hidden here.
		if (Hero.MyHero.HeroBackpack.IsFull())
		{
			Hero.MyHero.ClearAwardItem();
			Hero.MyHero.AddAwardItem(gitem);
			GameUIItemAward.Instance.SetShow(true);
			GameUIItemAward.Instance.Receiver = this.gameObject;
			m_ItemBox.SetActive(false);
		}
		else
		{
			//发送拿取请求
            Game.Instance.RequestGetTicketItem(m_nGameLevel, m_nTicketTimes);
			UIAwardPOnClose();
		}
	}

	/// <summary>
	/// 资源是否足够
	/// </summary>
	/// <returns></returns>
    private bool HaveEnoughMoney()
    {
        // A price of 0 means the box is free.
        if (m_nPrice == 0)
        {
            return true;
        }
        //需要金币
        if (m_nPrice > GOLD_RULE)
        {
            int nNeedGold = m_nPrice - GOLD_RULE;
            //金币不够
            if (Hero.MyHero.Gold < nNeedGold)
            {
                // Integer division plus one rounds the shortfall up to whole VIP purchases. A
                // 30000 shortfall gives 2, and an exact 40000 gives 3.
                needBagNum = (nNeedGold - (int)Hero.MyHero.Gold) / GlodNumByVipGlod + 1;
                //提示金币不足
                GameUIMessageBox.Instance.DoNotEnoughMoneyBox(nNeedGold - (int)Hero.MyHero.Gold);
                return false;
            }
        }
        else//需要vip钻
        {
            if (Hero.MyHero.VipGold < m_nPrice)
            {
                GameUIMessageBox.Instance.DoNotEnoughVipGold();
                return false;
            }
        }
        return true;
    }

	/// <summary>
	/// Set by HaveEnoughMoney and read by BuyGoldByVipGold.
	/// </summary>
	private int needBagNum;
	
	/// <summary>
	/// vip金币转金币，金币不足提示的确认按钮回调
	/// </summary>
	/// <param name="b">b true 需购买 false 仅提示</param>
	/// <returns></returns>
	private bool BuyGoldByVipGold(bool b)
	{
		if (b)
		{
            //金币商品base id
            Game.Instance.RequestBuyGoodByBaseID(777777, needBagNum);
        }
		
		return false;
	}
	
	private void OpenMoneyDialog()
	{
		// The first box at price 0 opens at once, with no confirmation.
		if (m_nPrice == 0 && m_nTicketTimes == 1)
		{
			BeginTicket(true);
		}
		else
		{
            // The confirmation appears only when the balance covers the cost; otherwise nothing
            // opens.
            if (m_nPrice > GOLD_RULE)
            {
                int gold = m_nPrice - GOLD_RULE;
                if (Hero.MyHero.Gold >= gold)
                {
                    string strGold = string.Format(GameConfig.GetString("TICKET_GOLD"), gold);
                    GameUIMessageBox.DoMessageBox(strGold, BeginTicket);
                }
            }
            else if (Hero.MyHero.VipGold >= m_nPrice)
            {
                string strVipGold = string.Format(GameConfig.GetString("TICKET_DIAMONDS"), m_nPrice);
                GameUIMessageBox.DoMessageBox(strVipGold, BeginTicket);
            }
		}
	}

	private void ShowPrice()
	{
		// The price is hidden when the next box is free or when all five boxes are done (times
		// above 5).
		if (m_nPrice == 0 || m_nTicketTimes > MAX_TICKETS_NUM)
		{
			txtTicketPrice.enabled = false;
		}
		else
		{
			txtTicketPrice.enabled = true;
            if (m_nPrice > GOLD_RULE)
            {
                int gold = m_nPrice - GOLD_RULE;
                txtTicketPrice.text = gold.ToString();
            }
            else
            {
                spPrice.spriteName = "tipVipGold";
                txtTicketPrice.text = m_nPrice.ToString();
            }
		}
	}

	#region EFFECT

	void Update()
	{

	}


	public UISprite score1;
	public UISprite score2;
	public UISprite score3;
	/// <summary>
	/// Hides all three grade sprites, then shows them by grade. SSS uses all three, SS the first
	/// two, and any other single grade only the middle one. An unmatched string leaves all three
	/// hidden.
	/// </summary>
	private void SetScore(string mValue)
	{
		score1.enabled = false;
		score2.enabled = false;
		score3.enabled = false;

		if (mValue.Equals("SSS"))
		{
			score1.enabled = true;
			score1.spriteName = "s";
			score2.enabled = true;
			score2.spriteName = "s";
			score3.enabled = true;
			score3.spriteName = "s";
		}
		else  if (mValue.Equals("SS"))
		{
			score1.enabled = true;
			score1.spriteName = "s";
			score2.enabled = true;
			score2.spriteName = "s";
		}
		else  if (mValue.Equals("S"))
		{
			score2.enabled = true;
			score2.spriteName = "s";
		}
		else  if (mValue.Equals("A"))
		{
			score2.enabled = true;
			score2.spriteName = "a";
		}
		else  if (mValue.Equals("B"))
		{
			score2.enabled = true;
			score2.spriteName = "b";
		}
		else  if (mValue.Equals("C"))
		{
			score2.enabled = true;
			score2.spriteName = "c";
		}
		else  if (mValue.Equals("D"))
		{
			score2.enabled = true;
			score2.spriteName = "d";
		}

		score1.MakePixelPerfect();
		score2.MakePixelPerfect();
		score3.MakePixelPerfect();
	}

	private float m_startEffectTime;
	private IEnumerator LoadTicketEffect(float x, float y)
	{
		AssetHolder.Instance.PrepareESAsset(45);

		short nCount = 0;
		while (AssetHolder.Instance.GetESPre(45) == null)
		{
			nCount++;
			// Gives up after 180 fixed updates without spawning the effect or updating
			// m_startEffectTime.
			if (nCount > 180) yield break;
			yield return new WaitForFixedUpdate();
		}
		
		GameObject eft = AssetHolder.Instance.GetESPre(45);
		if (eft != null)
		{
			Instantiate(eft, new Vector3(x, y, 0), Quaternion.identity);
		}
		m_startEffectTime = Time.time;
	}
	#endregion

	/// <summary>
	/// Out-of-range positions return "XBox". An opened position (0) maps to index -1, which also
	/// returns "XBox".
	/// </summary>
	public string GetBoxIconName(int index)
	{
		if (index < 0 || index >= MAX_TICKETS_NUM)
			return "XBox";
		int ticketId = m_Tickets[index];
		return GetIconString(ticketId - 1);
	}

	public void CloseTicketPanel()
	{
		// While boxes remain, closing asks for confirmation; after the last one it leaves at once.
		if(m_nTicketTimes <= MAX_TICKETS_NUM)
		{
			GameUIMessageBox.DoMessageBox(GameConfig.GetString("TICKET_CLOSE_CONFIRM"), ConfrimCloseTicket);
		}
		else
		{
			ConfrimCloseTicket(true);
		}
	}

	private bool ConfrimCloseTicket(bool bYes)
	{
		if (bYes)
		{
			// NET CLIENT_LEAVE
			Game.Instance.ConfirmRoomReturn(false);
		}
		return true;
	}

	private string GetIconString(int nIndex)
	{
		// Accepts 0..5, matching the six entries of boxName.
		if (nIndex < 0 || nIndex > MAX_TICKETS_NUM)
			return "XBox";
		return boxName[nIndex];
	}
	
	// 0 = wooden, 1 WIRON ... 5 = dimonds
	private void CreateTicket(int nTicket)
	{
		// Splits the packed value into decimal digits, with the units digit at position 0. For
		// example, 32145 gives m_Tickets = [5,4,1,2,3]. Anything left above the fifth digit stays
		// in position 4.
		for (int i = MAX_TICKETS_NUM - 1; i >= 0; --i)
		{
			int n = IntPow(i);
			int ret = nTicket / n;
			m_Tickets[i] = ret;
			nTicket -= ret * n;
		}
	}
	
	/// <summary>
	/// Returns 10 to the power n for n from 1 to 4, and 1 for every other n, which matches 10^0
	/// when n is 0.
	/// </summary>
	private int IntPow(int n)
	{
		if (n <= 0 || n >= MAX_TICKETS_NUM)
			return 1;
		
		int ret = 10;
		for (int i = 1; i < n; ++i)
		{
			ret *= 10;
		}
		return ret;
	}

	/// <summary>
	/// 翻牌至道具奖励面板响应回调：点击确认，从背包临时区取得 道具
	/// </summary>
	/// <param name="nItemID">Itemid.</param>
	public void UIAwardPickItem(int nItemID)
	{
        // Asks the server for the item, then drops the local temporary copy.
        Game.Instance.RequestGetTicketItem(m_nGameLevel, m_nTicketTimes);
        Hero.MyHero.HeroBackpack.RemoveTempItem(nItemID);
	}
	
	/// <summary>
	/// 关闭道具面板，标记该宝箱已翻开并刷新价格显示
	/// </summary>
	public void UIAwardPOnClose()
	{
		m_ItemBox.SetActive(false);
		// Marks the box as opened so SelectTicket refuses it next time.
		m_Tickets[m_nBoxPosition] = 0;
		ShowPrice();
	}
}
