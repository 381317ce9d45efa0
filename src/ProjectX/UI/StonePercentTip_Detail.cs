/*
 * Fills a tooltip that breaks down the success rate for enhancing the item in
 * UIEnhancePanel.kItem. SetIcon1 and SetIcon2 draw the two consumable item slots with their
 * backpack counts. SetData rebuilds the bonus, rate and price labels and sets the public flags
 * CheckUseIcon1, CheckUseIcon2, iscoins and enoughtprice for other code to read. Icon1 and Icon2
 * flip a use toggle and rerun SetData. The toggles only become true in Start, so SetData called
 * before Start treats both items as unused.
 */
using UnityEngine;

public class StonePercentTip_Detail : MonoBehaviour {


	/// <summary>
	/// Both IDs are looked up in the item database and the backpack. Item 1 drives the stone bonus
	/// line; item 2 only feeds CheckUseIcon2.
	/// </summary>
	public const int item1_UID = 440001;
	public const int item2_UID = 470001;
	/// <summary>
	/// Assigned in Awake and never cleared here, so Instance returns the most recently awakened
	/// component.
	/// </summary>
	public static StonePercentTip_Detail mInstance;
	public UIWidget IconColor1;
	public UISprite icon1;
	public UILabel ItemNum1;
	public UILabel ItemName1;
	
	public UIWidget IconColor2;
	public UISprite icon2;
	public UILabel ItemNum2;
	public UILabel ItemName2;
	
	public UILabel basesuccess;
	public UILabel addsuccess_stone;
	public UILabel addsuccess_vip;
	public UILabel addsuccess_guild;
	public UILabel finalsuccess;
	public UILabel price;
	public UILabel downpercent;
	
	public UISprite coins;
	public UISprite diamond;
	
	public UISprite m_Check1;
	public UISprite m_Check2;
	
	public UILabel AddTitle;
	public UILabel AddStone;
	public UILabel AddVip;
	public UILabel AddGuild;
	public static StonePercentTip_Detail Instance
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
	
	public int Getitem1_UID()
	{
		return item1_UID;
	}
	
	public int Getitem2_UID()
	{
		return item2_UID;
	}
	
	
	/// <summary>
	/// The Check flags are outputs of SetData. Each is true only when at least one of its item is
	/// in the backpack and the matching Use toggle is on.
	/// </summary>
	public bool CheckUseIcon1 { get; set; }
	public bool CheckUseIcon2 { get; set; }
	public bool UseIcon1 { get; set; }
	public bool UseIcon2 { get; set; }
	public bool iscoins { get; set; }
	public bool enoughtprice { get; set; }
	
	// Use this for initialization
	void Start () {
		// Both items start out used, and both currency sprites stay hidden until SetData picks
		// coins or diamonds.
		UseIcon1 = true;
		UseIcon2 = true;
		coins.enabled = false;
		diamond.enabled = false;
		
	}
	
	
	/// <summary>
	/// A fresh InvGameItem is built from the database entry on each call, with a new UID, to get
	/// its colour, icon and name. The count reads "n/1" because one is needed: 3 owned shows "3/1"
	/// with the check mark, and 0 owned shows a colour-tagged "0/1" with no check mark.
	/// </summary>
	public void SetIcon1()
	{
		ItemBase itm1 = GameConfig.Instance.ItemDatabase.FindItemByID(item1_UID);
		InvGameItem item = new InvGameItem(InvGameItem.GetItemUID(), itm1);
		IconColor1.color = item != null ? item.ItemColor : Color.white;
		if(item != null)
		{
			IconColor1.enabled = true;
		}
		else
		{
			IconColor1.enabled = false;	
		}
		if(itm1 != null && itm1.iconAtlas != null)
		{
			icon1.atlas = item.baseItem.iconAtlas;
			icon1.spriteName = item.baseItem.iconName;
			icon1.enabled = true;
			icon1.MakePixelPerfect();
		}else
		{
			icon1.enabled = false;
		}
		
		if(Hero.MyHero.HeroBackpack.GetItemAmount(item1_UID) >= 1)
		{
			ItemNum1.text = Hero.MyHero.HeroBackpack.GetItemAmount(item1_UID).ToString() + "/1";
			m_Check1.enabled = true;
		}else
		{
			ItemNum1.text = "[ff0000]" + Hero.MyHero.HeroBackpack.GetItemAmount(item1_UID).ToString() + "/1";
			m_Check1.enabled = false;
		}
	
		ItemName1.text = item.nameHtml;
		
		
	}
	
	public void SetIcon2()
	{
		ItemBase itm2 = GameConfig.Instance.ItemDatabase.FindItemByID(item2_UID);
		InvGameItem item = new InvGameItem(InvGameItem.GetItemUID(), itm2);
		IconColor2.color = item != null ? item.ItemColor : Color.white;
		if(item != null)
		{
			IconColor2.enabled = true;
		}
		else
		{
			IconColor2.enabled = false;	
		}
		if(itm2 != null && itm2.iconAtlas != null)
		{
			icon2.atlas = item.baseItem.iconAtlas;
			icon2.spriteName = item.baseItem.iconName;
			icon2.enabled = true;
			icon2.MakePixelPerfect();
		}else
		{
			icon2.enabled = false;
		}
		
		if(Hero.MyHero.HeroBackpack.GetItemAmount(item2_UID) >= 1)
		{
			ItemNum2.text = Hero.MyHero.HeroBackpack.GetItemAmount(item2_UID).ToString() + "/1";
			m_Check2.enabled = true;
		}else
		{
			ItemNum2.text = "[ff0000]" + Hero.MyHero.HeroBackpack.GetItemAmount(item2_UID).ToString() + "/1";
			m_Check2.enabled = false;
		}
		
		ItemName2.text = item.nameHtml;
	}
	
	void Icon1(){
	
		// Flipping the toggle only takes effect through SetData, which recomputes the stone bonus
		// and the Check flags.
		UseIcon1 = !UseIcon1;
		SetData();
	}
	
	void Icon2(){
	
		UseIcon2 = !UseIcon2;
		SetData();
	}
	
	public void SetData()
	{
		// Both flags are reset first so a true value from an earlier call cannot survive.
		CheckUseIcon1 = false;
		CheckUseIcon2 = false;
		
		// The stone line shows +100% only when at least one stone is owned and the toggle is on;
		// otherwise it shows +0%.
		if(Hero.MyHero.HeroBackpack.GetItemAmount(item1_UID)>=1 && UseIcon1)
		{
			addsuccess_stone.text = GameConfig.GetString("EIS_SMELT_STONE")+" :  [ff0000]+100%";
			CheckUseIcon1 = true;
		}else
		{
			addsuccess_stone.text = GameConfig.GetString("EIS_SMELT_STONE")+" :  +0%";
			CheckUseIcon1 = false;
		}
		
		// Only VIP levels 7 and 10 show a bonus, taken from that level's m_Effect2Val. Levels 8
		// and 9, or 7 and 10 without a config entry, show +0%.
		if(Hero.MyHero.VipLevel == 7 && VipConfig.m_Datas.ContainsKey(7))
		{
			addsuccess_vip.text = GameConfig.GetString("LBL_VIPENHANCEPERCENT")+" :  +" + VipConfig.m_Datas[7].m_Effect2Val +"%";
		}else if(Hero.MyHero.VipLevel == 10 && VipConfig.m_Datas.ContainsKey(10))
		{
			addsuccess_vip.text = GameConfig.GetString("LBL_VIPENHANCEPERCENT")+" :  +" + VipConfig.m_Datas[10].m_Effect2Val +"%";
		}else
		{
			addsuccess_vip.text = GameConfig.GetString("LBL_VIPENHANCEPERCENT")+" :  +0%";
		}
		
		addsuccess_guild.text = GameConfig.GetString("LBL_GUILDSKILLPERCENT")+" :  +0%";
		
		// These defaults hold when kItem is null. In that case the rate and price labels keep
		// their earlier text, iscoins stays true and enoughtprice stays false.
		iscoins = true; //coins type
		enoughtprice = false;
		if(UIEnhancePanel.Instance.kItem != null)
		{
			basesuccess.text = GameConfig.GetString("LBL_BASESUCCESS")+"[60b800]"+EnhanceCalculate.Instance.GetBaseSuccess(UIEnhancePanel.Instance.kItem);
			finalsuccess.text = GameConfig.GetString("LBL_FINALSUCCESS")+"[60b800]"+EnhanceCalculate.Instance.GetFinalSuccess(UIEnhancePanel.Instance.kItem);
			
			int temp = 0;
			
			downpercent.text = GameConfig.GetString("LBL_DOWNPERCENT")+"[60b800]"+ EnhanceCalculate.Instance.GetDownSuccess(UIEnhancePanel.Instance.kItem);
			
			// EnhanceCalculate.isCoins picks the currency, and the price is checked against Gold
			// or VipGold. An equal amount counts as enough: a price of 500 with 500 gold gives
			// enoughtprice true.
			if(EnhanceCalculate.Instance.isCoins == true)
			{
				coins.enabled = true;
				diamond.enabled = false;
				iscoins = true;
				
				temp = EnhanceCalculate.Instance.coins_price; 
				
				if(temp <= Hero.MyHero.Gold)
				{
					enoughtprice = true;
				}else
				{
					enoughtprice = false;
				}
				
				price.text =  temp.ToString()+GameConfig.GetString("LBL_MONEY");
				
				// CheckUseIcon2 is set only while an item is selected. It uses the same
				// own-and-toggle rule in both currency branches.
				if(Hero.MyHero.HeroBackpack.GetItemAmount(item2_UID) >= 1 && UseIcon2)
				{
					CheckUseIcon2 = true;
				}else
				{
					CheckUseIcon2 = false;
				}
				
			}else
			{
				coins.enabled = false;
				diamond.enabled = true;
				iscoins = false;
				temp = EnhanceCalculate.Instance.Diamond_price;
				
				if(temp <= Hero.MyHero.VipGold)
				{
					enoughtprice = true;
				}else
				{
					enoughtprice = false;
				}
				
				price.text =  temp.ToString()+GameConfig.GetString("LBL_DIAMOND");
				
				if(Hero.MyHero.HeroBackpack.GetItemAmount(item2_UID) >= 1 && UseIcon2)
				{
					CheckUseIcon2 = true;
				}else
				{
					CheckUseIcon2 = false;
				}
				
			}
		}
		
		
		
	}
}
