/*
 * Runs a three-tier draw screen made of begin, draw and result sub-panels. Choosing Copper, Silver
 * or Gold stores the tier in ChooseType and in the static GaqiaType (1 to 3), then opens the draw
 * panel. That panel shows discounted prices and a 0-100 bar; a full bar puts the tier into its
 * big-reward mode. A Searching button checks VipGold against the discounted price, clears
 * Result_Item, raises the mask and sends a request on code 148. Raising the mask starts the pot
 * animation in Update, which ends on the result panel paging Result_Item five entries at a time.
 * This class only clears Result_Item and never adds to either list; the icon scripts read both
 * through Instance.
 */
using UnityEngine;

public class GameUIGaQia : MonoBehaviour
{
	public enum GaqiaPanelType
	{
		begin_panel,
		gaqia_panel,
		result_panel
	}

	public enum Gaqia_Choose
	{
		Copper,
		Silver,
		Gold
	}

	public static GameUIGaQia mInstance;

	public GameObject UIRoot;

	public GameObject GaqiaPanel;

	public GameObject BeginPanel;

	public GameObject ResultPanel;

	public GameObject GaqiaMask;

	public UILabel CopperCoins;

	public UILabel SilverCoins;

	public UILabel GoldCoins;

	public UILabel PlayerVIPGold;

	public GameObject CopperDiscount;

	public GameObject SilverDiscount;

	public GameObject GoldDiscount;

	public UILabel CopperDiscountLabel;

	public UILabel SilverDiscountLabel;

	public UILabel GoldDiscountLabel;

	public SmallIconTemplate[] small_Icon;

	public BigIconTemplate[] big_Icon;

	public UISprite blood_trough;

	public HistoyScoreIcon[] history_Icon;

	public ResultIcon[] result_Icons;

	public GaqiaBtnColor[] gaqiabtncolor;

	public UISprite SearchingBar;

	/// <summary>
	/// Seconds left in the pot animation. ShowEffectAnimation sets it and Update counts it down.
	/// </summary>
	private float SwitchingTime;

	public UISprite Pot;

	public UILabel Pages;

	public UILabel GaqiaTitle;

	/// <summary>
	/// Flips every animated frame, so the pot's rotation alternates between -2 and +2 degrees on
	/// successive frames.
	/// </summary>
	private bool switching;

	/// <summary>
	/// Countdown to the next CenterIcon reshuffle. Resetting it to shaking_time makes the centre
	/// icon change about every 0.1 seconds.
	/// </summary>
	private float shakingTime;

	private static float shaking_time = 0.1f;

	public UILabel searchingOne_price;

	public UILabel searchingTen_price;

	public UILabel searchingFifty_price;

	public UILabel searchPage;

	public UILabel lbl_SearchingOne;

	public GameObject Effect1;

	public GameObject Effect2;

	public UIEquipProperty boUIEquipProperty;

	public Transform FormDetailInfo;

	/// <summary>
	/// Pairs of a name and an item ID. HistoyScoreIcon displays at most the first two entries.
	/// </summary>
	public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>> HistoryIcons = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>>();

	/// <summary>
	/// Pairs of item ID and count for the latest draw, shown five per page by ResultIcon.
	/// </summary>
	public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>> Result_Item = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>>();

	public int CurResultPage { get; set; }

	public int MaxResultPage { get; set; }

	/// <summary>
	/// True when that tier's bar is full, which makes RequestGaqia ask for the rare draw. Start
	/// sets all three to true, and SetStatus recomputes the chosen tier's flag from the hero's
	/// counter.
	/// </summary>
	public bool IsBigGaqia_copper { get; set; }

	public bool IsBigGaqia_silver { get; set; }

	public bool IsBigGaqia_gold { get; set; }

	public Gaqia_Choose ChooseType { get; set; }

	public static GameUIGaQia Instance => mInstance;

	private void Awake() => mInstance = this;

	/// <summary>
	/// Treats LotteryDiscount as a percentage off. A value of 20 gives 1 - 0.2 = 0.8, so a price of
	/// 150 shows as 120; a value of 0 means no discount.
	/// </summary>
	private float discount => Hero.MyHero.LotteryDiscount != 0 ? (1f - Hero.MyHero.LotteryDiscount / 100f) : 1f;

	private bool Start_Gaqia { get; set; }

	private bool sendfirsttime { get; set; }

	/// <summary>
	/// The Searching methods index the price table with GaqiaType - 1, so one of the Choose methods
	/// has to run first.
	/// </summary>
	private static int GaqiaType { get; set; }

	/// <summary>
	/// Animates only while Start_Gaqia is set. While time remains, it wobbles the pot every frame
	/// and reshuffles the centre icon every shaking_time. It shows pot1 above 3 s and pot2 from 3 s
	/// down to 0.5 s, and the last half second keeps pot2. When time runs out, the finish step runs
	/// exactly once because Start_Gaqia is cleared in the same pass.
	/// </summary>
	private void Update()
	{
		if (Start_Gaqia)
		{
			if (SwitchingTime > 0f)
			{
				SwitchingTime -= Time.deltaTime;
				switching = !switching;
				if (shakingTime > 0f)
				{
					shakingTime -= Time.deltaTime;
				}
				else
				{
					CenterIcon.Instace.randomSet();
					shakingTime = shaking_time;
				}
				if (switching)
				{
					Pot.transform.localRotation = Quaternion.Euler(0f, 0f, -2f);
				}
				else
				{
					Pot.transform.localRotation = Quaternion.Euler(0f, 0f, 2f);
				}
				if (SwitchingTime > 3f)
				{
					Pot.spriteName = "pot1";
					Pot.transform.localPosition = Vector3.zero;
					Pot.transform.localScale = new Vector3(90f, 120f, 0f);
				}
				else if (SwitchingTime <= 3f && SwitchingTime > 0.5f)
				{
					Pot.spriteName = "pot2";
					Pot.transform.localPosition = Vector3.zero;
					Pot.transform.localScale = new Vector3(90f, 120f, 0f);
				}
			}
			else
			{
				// pot3 is reapplied every 0.1 s until Pot4Show cancels the repeat at 0.2 s and
				// swaps in pot4. The result panel follows at 3 s.
				InvokeRepeating("Pot3repeating", 0f, 0.1f);
				Invoke("Pot4Show", 0.2f);
				SwitchingTime = 0f;
				Start_Gaqia = false;
				Invoke("ShowResultPanel", 3f);
				// A positive IsBig_ItemUID takes precedence over a normal ItemUID. With neither,
				// no effect is shown, but the result panel still opens.
				if (CenterIcon.Instace.IsBig_ItemUID > 0)
				{
					Effect2.SetActive(value: true);
					CenterIcon.Instace.ComfirmSet(CenterIcon.Instace.IsBig_ItemUID, CenterIcon.Instace.IsBig_ItemCount);
				}
				else if (CenterIcon.Instace.ItemUID > 0)
				{
					Effect1.SetActive(value: true);
					CenterIcon.Instace.ComfirmSet(CenterIcon.Instace.ItemUID, CenterIcon.Instace.ItemCount);
				}
			}
		}
	}

	public void Show_FormDetailInfo()
	{
		if (FormDetailInfo != null)
		{
			FormDetailInfo.gameObject.SetActive(value: true);
		}
	}

	public void Hide_FormDetailInfo()
	{
		if (FormDetailInfo != null)
		{
			FormDetailInfo.gameObject.SetActive(value: false);
		}
	}

	private void Pot4Show()
	{
		CancelInvoke("Pot3repeating");
		Pot.spriteName = "pot4";
		Pot.transform.localPosition = new Vector3(0f, -35f, 0f);
		Pot.transform.localScale = new Vector3(130f, 74f, 0f);
		Pot.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
	}

	private void Pot3repeating()
	{
		Pot.spriteName = "pot3";
		Pot.transform.localPosition = new Vector3(0f, 0f, 0f);
		Pot.transform.localScale = new Vector3(90f, 120f, 0f);
	}

	public void RefreshHistoryIcon()
	{
		if (history_Icon.Length > 0)
		{
			HistoyScoreIcon[] array = history_Icon;
			foreach (HistoyScoreIcon historyScoreIcon in array)
			{
				historyScoreIcon.RefreshIcon();
			}
		}
	}

	/// <summary>
	/// Restarts a six-second delay before the history icons refresh. Calling it again before then
	/// pushes the refresh back instead of queuing a second one.
	/// </summary>
	public void SixSecond()
	{
		CancelInvoke("RefreshHistoryIcon");
		Invoke("RefreshHistoryIcon", 6f);
	}

	/// <summary>
	/// Turns off whichever effect the finish step turned on before switching panels.
	/// </summary>
	private void ShowResultPanel()
	{
		Effect1.SetActive(value: false);
		Effect2.SetActive(value: false);
		SetStatus(GaqiaPanelType.result_panel);
	}

	/// <summary>
	/// Clamps to the last page. For example, 12 items give 3 pages, so CurResultPage stops at 2.
	/// </summary>
	public void NextPageOfItemList()
	{
		CurResultPage = Mathf.Min(CurResultPage + 1, GetMaxSizeOfPage() - 1);
		RefreshPageItem();
	}

	public void PrevPageOfItemList()
	{
		CurResultPage = Mathf.Max(CurResultPage - 1, 0);
		RefreshPageItem();
	}

	public void RefreshPageItem()
	{
		RefreshPages();
		result_refresh();
	}

	/// <summary>
	/// Each ResultIcon reads CurResultPage and Result_Item itself, so the page must already be set
	/// when this runs.
	/// </summary>
	public void result_refresh()
	{
		if (result_Icons.Length > 0)
		{
			ResultIcon[] array = result_Icons;
			foreach (ResultIcon resultIcon in array)
			{
				resultIcon.SetDate();
			}
		}
	}

	/// <summary>
	/// Rows 0, 1 and 2 of the price table belong to Copper, Silver and Gold. Prices are truncated
	/// to int after the discount, so 99 * 0.9 = 89.1 shows as 89.
	/// </summary>
	public void RefreshePrice()
	{
		if (ChooseType == Gaqia_Choose.Copper)
		{
			searchingOne_price.text = ((int)(Gaqia_Price.m_gaqiaprice[0].m_priceOne * discount)).ToString();
			searchingTen_price.text = ((int)(Gaqia_Price.m_gaqiaprice[0].m_priceTen * discount)).ToString();
			searchingFifty_price.text = ((int)(Gaqia_Price.m_gaqiaprice[0].m_priceFifty * discount)).ToString();
		}
		else if (ChooseType == Gaqia_Choose.Silver)
		{
			searchingOne_price.text = ((int)(Gaqia_Price.m_gaqiaprice[1].m_priceOne * discount)).ToString();
			searchingTen_price.text = ((int)(Gaqia_Price.m_gaqiaprice[1].m_priceTen * discount)).ToString();
			searchingFifty_price.text = ((int)(Gaqia_Price.m_gaqiaprice[1].m_priceFifty * discount)).ToString();
		}
		else if (ChooseType == Gaqia_Choose.Gold)
		{
			searchingOne_price.text = ((int)(Gaqia_Price.m_gaqiaprice[2].m_priceOne * discount)).ToString();
			searchingTen_price.text = ((int)(Gaqia_Price.m_gaqiaprice[2].m_priceTen * discount)).ToString();
			searchingFifty_price.text = ((int)(Gaqia_Price.m_gaqiaprice[2].m_priceFifty * discount)).ToString();
		}
	}

	public void RefreshPages()
	{
		Pages.text = (CurResultPage + 1).ToString() + "/" + GetMaxSizeOfPage();
	}

	/// <summary>
	/// Computes Count / 5 rounded up, with a minimum of one page: 0 items give 1 page, 5 give 1 and
	/// 6 give 2.
	/// </summary>
	public int GetMaxSizeOfPage()
	{
		if (Result_Item.Count == 0)
		{
			return 1;
		}
		if (Result_Item.Count % 5 != 0)
		{
			return Result_Item.Count / 5 + 1;
		}
		return Result_Item.Count / 5;
	}

	/// <summary>
	/// Parses each coin string from AwardData with int.Parse, so a non-numeric value throws. Each
	/// amount is then discounted and truncated the same way as the prices.
	/// </summary>
	private void SetCoin()
	{
		int num = (int)(int.Parse(AwardData.Instance.GetCopperCoin()) * discount);
		int num2 = (int)(int.Parse(AwardData.Instance.GetSilverCoin()) * discount);
		int num3 = (int)(int.Parse(AwardData.Instance.GetGoldCoin()) * discount);
		string text = Hero.MyHero.VipGold.ToString();
		CopperCoins.text = num.ToString();
		SilverCoins.text = num2.ToString();
		GoldCoins.text = num3.ToString();
		PlayerVIPGold.text = text.ToString();
	}

	/// <summary>
	/// Subscribed in Start to the hero's attribute-change event. Only VIPGOLD changes touch the
	/// label.
	/// </summary>
	private void RefreshVIPGold(Hero.E_ATTR_DATA type)
	{
		if (type == Hero.E_ATTR_DATA.VIPGOLD)
		{
			PlayerVIPGold.text = Hero.MyHero.VipGold.ToString();
		}
	}

	/// <summary>
	/// SetShow(false) hides the root here without sending a close message, because sendfirsttime is
	/// still false.
	/// </summary>
	private void Start()
	{
		Effect1.SetActive(value: false);
		Effect2.SetActive(value: false);
		Start_Gaqia = false;
		IsBigGaqia_copper = true;
		IsBigGaqia_silver = true;
		IsBigGaqia_gold = true;
		sendfirsttime = false;
		SetShow(bValue: false);
		SetCoin();
		GaqiaMask.SetActive(value: false);
		// OnDestroy removes this handler, so the hero does not keep calling into a destroyed
		// panel.
		Hero.MyHero.onAttrDataChanged += RefreshVIPGold;
		SetShowDiscount(b: false);
	}

	private void SetShowDiscount(bool b)
	{
		CopperDiscount.SetActive(b);
		SilverDiscount.SetActive(b);
		GoldDiscount.SetActive(b);
		CopperDiscountLabel.gameObject.SetActive(b);
		SilverDiscountLabel.gameObject.SetActive(b);
		GoldDiscountLabel.gameObject.SetActive(b);
	}

	private void OnDestroy()
	{
		Hero.MyHero.onAttrDataChanged -= RefreshVIPGold;
	}

	/// <summary>
	/// Acts only when UIRoot's state actually changes. Opening shows the discount badges if
	/// LotteryDiscount is non-zero, resets to the begin panel and sends UI_OPEN. Closing sends
	/// UI_CLOSE only after an open has been sent.
	/// </summary>
	public void SetShow(bool bValue)
	{
		if (UIRoot.activeSelf != bValue)
		{
			UIRoot.SetActive(bValue);
			if (bValue)
			{
				SetShowDiscount(Hero.MyHero.LotteryDiscount != 0);
				if (Hero.MyHero.LotteryDiscount != 0)
				{
					CopperDiscountLabel.text = string.Empty;
					SilverDiscountLabel.text = string.Empty;
					GoldDiscountLabel.text = string.Empty;
				}
				sendfirsttime = true;
				SetStatus(GaqiaPanelType.begin_panel);
				System.Collections.Generic.Dictionary<byte, object> dictionary = new System.Collections.Generic.Dictionary<byte, object>();
				dictionary.Add(1, CODE_LOTTERY_PARAM.UI_OPEN);
				Game.Instance.SendToServer(148, dictionary, true);
			}
			else if (sendfirsttime)
			{
				System.Collections.Generic.Dictionary<byte, object> dictionary2 = new System.Collections.Generic.Dictionary<byte, object>();
				dictionary2.Add(1, CODE_LOTTERY_PARAM.UI_CLOSE);
				Game.Instance.SendToServer(148, dictionary2, true);
			}
		}
	}

	/// <summary>
	/// Showing the mask starts a five-second animation. Because an unchanged state does nothing, a
	/// second request while the mask is up does not restart it.
	/// </summary>
	public void UseMask(bool bValue)
	{
		if (GaqiaMask.activeSelf != bValue)
		{
			GaqiaMask.SetActive(bValue);
			if (bValue)
			{
				ShowEffectAnimation(5f);
			}
		}
	}

	/// <summary>
	/// Shows exactly one of the three sub-panels and hides the other two.
	/// </summary>
	public void SetStatus(GaqiaPanelType type)
	{
		switch (type)
		{
		case GaqiaPanelType.begin_panel:
			BeginPanel.SetActive(value: true);
			GaqiaPanel.SetActive(value: false);
			ResultPanel.SetActive(value: false);
			break;
		case GaqiaPanelType.gaqia_panel:
			BeginPanel.SetActive(value: false);
			GaqiaPanel.SetActive(value: true);
			ResultPanel.SetActive(value: false);
			Pot.spriteName = "pot1";
			Pot.transform.localPosition = Vector3.zero;
			Pot.transform.localScale = new Vector3(90f, 120f, 0f);
			RefreshePrice();
			// A counter of 100 or more caps the bar at 100 and sets the tier's big flag. The flag
			// greys every draw button and relabels the single-draw button.
			if (ChooseType == Gaqia_Choose.Copper)
			{
				if (Hero.MyHero.SearchingTroughCopper >= 100)
				{
					IsBigGaqia_copper = true;
					RefreshSearchBar(100);
				}
				else
				{
					IsBigGaqia_copper = false;
					RefreshSearchBar(Hero.MyHero.SearchingTroughCopper);
				}
				Setgaqiabuttoncolor(IsBigGaqia_copper);
			}
			else if (ChooseType == Gaqia_Choose.Silver)
			{
				if (Hero.MyHero.SearchingTroughSilver >= 100)
				{
					IsBigGaqia_silver = true;
					RefreshSearchBar(100);
				}
				else
				{
					IsBigGaqia_silver = false;
					RefreshSearchBar(Hero.MyHero.SearchingTroughSilver);
				}
				Setgaqiabuttoncolor(IsBigGaqia_silver);
			}
			else if (ChooseType == Gaqia_Choose.Gold)
			{
				if (Hero.MyHero.SearchingTroughGold >= 100)
				{
					IsBigGaqia_gold = true;
					RefreshSearchBar(100);
				}
				else
				{
					IsBigGaqia_gold = false;
					RefreshSearchBar(Hero.MyHero.SearchingTroughGold);
				}
				Setgaqiabuttoncolor(IsBigGaqia_gold);
			}
			break;
		case GaqiaPanelType.result_panel:
			BeginPanel.SetActive(value: false);
			GaqiaPanel.SetActive(value: false);
			ResultPanel.SetActive(value: true);
			// Dropping the mask here lets the next draw start the animation again.
			UseMask(bValue: false);
			// The page label updates immediately, but the icons update only after RefreshPageItem
			// runs one second later.
			CurResultPage = 0;
			RefreshPages();
			Invoke("RefreshPageItem", 1f);
			break;
		}
	}

	public void ChooseCopper()
	{
		GaqiaType = 1;
		GaqiaTitle.text = GameConfig.GetString("Gaqia_COPPERBOX");
		ChooseType = Gaqia_Choose.Copper;
		SetStatus(GaqiaPanelType.gaqia_panel);
	}

	public void ChooseSilver()
	{
		GaqiaType = 2;
		GaqiaTitle.text = GameConfig.GetString("Gaqia_SILVERBOX");
		ChooseType = Gaqia_Choose.Silver;
		SetStatus(GaqiaPanelType.gaqia_panel);
	}

	public void ChooseGold()
	{
		GaqiaType = 3;
		GaqiaTitle.text = GameConfig.GetString("Gaqia_GOLDBOX");
		ChooseType = Gaqia_Choose.Gold;
		SetStatus(GaqiaPanelType.gaqia_panel);
	}

	/// <summary>
	/// Sends type and times as bytes under keys 2 and 3 on code 148. Key 1 is LOTTERY_RARE when
	/// that tier's big flag is set, and LOTTERY otherwise.
	/// </summary>
	private void RequestGaqia(int type, int times)
	{
		System.Collections.Generic.Dictionary<byte, object> dictionary = new System.Collections.Generic.Dictionary<byte, object>();
		dictionary.Add(2, (byte)type);
		dictionary.Add(3, (byte)times);
		if ((type == 1 && IsBigGaqia_copper) || (type == 2 && IsBigGaqia_silver) || (type == 3 && IsBigGaqia_gold))
		{
			dictionary.Add(1, CODE_LOTTERY_PARAM.LOTTERY_RARE);
		}
		else
		{
			dictionary.Add(1, CODE_LOTTERY_PARAM.LOTTERY);
		}
		Game.Instance.SendToServer(148, dictionary, true);
	}

	public void ShowEffectAnimation(float switchtime)
	{
		Start_Gaqia = true;
		SwitchingTime = switchtime;
	}

	/// <summary>
	/// Compares the discounted price before truncation, so a cost of 89.1 against 89 VipGold is
	/// refused. Result_Item is cleared before the request so the previous draw's items are gone.
	/// </summary>
	public void SearchingOne()
	{
		if (Gaqia_Price.m_gaqiaprice[GaqiaType - 1].m_priceOne * discount > Hero.MyHero.VipGold)
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NOT_ENOUGH_DIAMONDS"), null);
			return;
		}
		UseMask(bValue: true);
		Result_Item.Clear();
		RequestGaqia(GaqiaType, 1);
	}

	public void SearchingTen()
	{
		if (Gaqia_Price.m_gaqiaprice[GaqiaType - 1].m_priceTen * discount > Hero.MyHero.VipGold)
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NOT_ENOUGH_DIAMONDS"), null);
			return;
		}
		UseMask(bValue: true);
		Result_Item.Clear();
		RequestGaqia(GaqiaType, 2);
	}

	public void SearchingFifty()
	{
		if (Gaqia_Price.m_gaqiaprice[GaqiaType - 1].m_priceFifty * discount > Hero.MyHero.VipGold)
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NOT_ENOUGH_DIAMONDS"), null);
			return;
		}
		UseMask(bValue: true);
		Result_Item.Clear();
		RequestGaqia(GaqiaType, 3);
	}

	/// <summary>
	/// Maps 0-100 onto a 240-wide bar anchored at its left edge, with width = length * 2.4 and x =
	/// -(240 - width) / 2. For example, 50 gives width 120 at x -60. The reset lines supply the y
	/// and z values that the final assignments reuse.
	/// </summary>
	public void RefreshSearchBar(int length)
	{
		searchPage.text = length + "/100";
		SearchingBar.transform.localScale = new Vector3(240f, 33f, 1f);
		SearchingBar.transform.localPosition = new Vector3(0f, 30f, 0f);
		float num = length * 2.4f;
		SearchingBar.transform.localScale = new Vector3(num, SearchingBar.transform.localScale.y, SearchingBar.transform.localScale.z);
		SearchingBar.transform.localPosition = new Vector3(-(240f - num) / 2f, SearchingBar.transform.localPosition.y, SearchingBar.transform.localPosition.z);
	}

	/// <summary>
	/// Applies the big-reward state to every GaqiaBtnColor; a null array is skipped.
	/// </summary>
	public void Setgaqiabuttoncolor(bool bValue)
	{
		if (gaqiabtncolor != null)
		{
			GaqiaBtnColor[] array = gaqiabtncolor;
			foreach (GaqiaBtnColor gaqiaBtnColor in array)
			{
				gaqiaBtnColor.IsBigReward(bValue);
			}
		}
	}

	private void Close_gaqiaDetail()
	{
		Hide_FormDetailInfo();
	}
}
