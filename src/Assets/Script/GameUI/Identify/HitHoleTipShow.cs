/*
 * Shows the two optional helper items for hole punching, with their owned counts and toggles,
 * along with the base, added and final success rates and the cost. SetIcon1 and SetIcon2 fill the
 * item rows. SetData combines the backpack, the UseIcon toggles and UIInsetStonePanel.kItem_equip,
 * and publishes the outcome in CheckUseIcon1, CheckUseIcon2, iscoins and enoughtprice for other
 * code to read. Icon1 and Icon2 flip a toggle and rerun SetData, and Awake sets the shared
 * Instance.
 */
using UnityEngine;

public class HitHoleTipShow : MonoBehaviour 
{

	private const int item1_UID = 440001;	//坚固打孔石(用于增加打孔成功率)
	private const int item2_UID = 480003;	//铁匠将军的助力(用于降低打孔费用)
	
	public static HitHoleTipShow mInstance;

	public UIWidget		IconColor1;
	public UISprite		icon1;
	public UILabel 		ItemNum1;
	public UILabel 		ItemName1;
	public UIWidget		IconColor2;
	public UISprite		icon2;
	public UILabel 		ItemNum2;
	public UILabel 		ItemName2;
	
	public UILabel 	basesuccess;
	public UILabel 	addsuccess;
	public UILabel 	finalsuccess;
	public UILabel 	price;
	public UISprite coins;
	public UISprite diamond;
	
	public UISprite m_Check1;
	public UISprite m_Check2;
	/// <summary>
	/// True after SetData when the first helper item is owned and toggled on.
	/// </summary>
	public bool CheckUseIcon1
	{
		get;
		set;
	}
	public bool CheckUseIcon2
	{
		get;
		set;
	}
	public bool UseIcon1
	{
		get;
		set;
	}
	public bool UseIcon2
	{
		get;
		set;
	}
	public bool iscoins
	{
		get;
		set;
	}
	/// <summary>
	/// True when the computed price fits in Gold or VipGold, depending on iscoins. It is still
	/// compared against the full price even when the second helper makes the price show as 0.
	/// </summary>
	public bool enoughtprice
	{
		get;
		set;
	}
	public static HitHoleTipShow Instance
	{
		get { return mInstance; }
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
		// Use this for initialization
	void Start () 
	{
		// Both helpers start toggled on, and both currency icons stay hidden until SetData picks
		// one.
		UseIcon1 = true;
		UseIcon2 = true;
		coins.enabled = false;
		diamond.enabled = false;
	}
	
	/// <summary>
	/// Builds a display-only item from the database entry to get the colour, icon and name. It then
	/// shows the owned count against the one needed; e.g. owning none gives "0/1" behind the red
	/// NGUI colour tag and hides the check.
	/// </summary>
	public void SetIcon1()
	{
		ItemBase itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(item1_UID);
		InvGameItem mItem = new InvGameItem( InvGameItem.GetItemUID(), itemBase );
		IconColor1.color = (mItem != null) ? mItem.ItemColor : Color.white;
		if (mItem != null) {
			IconColor1.enabled = true;
		}
		else
		{
			IconColor1.enabled = false;
		}
		if (itemBase != null && itemBase.iconAtlas != null) 
		{
			icon1.atlas = mItem.baseItem.iconAtlas;
			icon1.spriteName = mItem.baseItem.iconName;
			icon1.enabled = true;
			icon1.MakePixelPerfect();
		}
		else
		{
			icon1.enabled = false;
		}
		if (Hero.MyHero.HeroBackpack.GetItemAmount (item1_UID) >= 1)
		{
			ItemNum1.text = Hero.MyHero.HeroBackpack.GetItemAmount (item1_UID).ToString () + "/1";
			m_Check1.enabled = true;
		}
		else
		{
			ItemNum1.text = "[ff0000]" + Hero.MyHero.HeroBackpack.GetItemAmount (item1_UID).ToString () + "/1";
			m_Check1.enabled = false;
		}
		ItemName1.text = mItem.nameHtml;
		
	}
	/// <summary>
	/// Same as SetIcon1, but for the second helper item.
	/// </summary>
	public void SetIcon2()
	{
		ItemBase itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(item2_UID);
		InvGameItem mItem = new InvGameItem( InvGameItem.GetItemUID(), itemBase );
		IconColor2.color = (mItem != null) ? mItem.ItemColor : Color.white;
		if (mItem != null) {
			IconColor2.enabled = true;
		}
		else
		{
			IconColor2.enabled = false;
		}
		if (itemBase != null && itemBase.iconAtlas != null) 
		{
			icon2.atlas = mItem.baseItem.iconAtlas;
			icon2.spriteName = mItem.baseItem.iconName;
			icon2.enabled = true;
			icon2.MakePixelPerfect();
		}
		else
		{
			icon2.enabled = false;
		}
		if (Hero.MyHero.HeroBackpack.GetItemAmount (item2_UID) >= 1) 
		{
			ItemNum2.text = Hero.MyHero.HeroBackpack.GetItemAmount (item2_UID).ToString () + "/1";
			m_Check2.enabled = true;
		} 
		else 
		{
			ItemNum2.text = "[ff0000]" + Hero.MyHero.HeroBackpack.GetItemAmount (item2_UID).ToString () + "/1";
			m_Check2.enabled = false;
		}
		ItemName2.text = mItem.nameHtml;
		
	}
	void Icon1()
	{
		UseIcon1 = !UseIcon1;
		SetData ();
	}
	void Icon2()
	{
		UseIcon2 = !UseIcon2;
		SetData ();
	}
	public void SetData()
	{
		// Both flags start false, so a call with no equipment selected leaves them false.
		CheckUseIcon1 = false;
		CheckUseIcon2 = false;
		
		// The added rate is all or nothing: 100% when one or more of the first helper is owned and
		// toggled on, 0% otherwise.
		if (Hero.MyHero.HeroBackpack.GetItemAmount (item1_UID) >= 1 && UseIcon1) 
		{
			addsuccess.text = GameConfig.GetString ("EIS_SMELT_STONE") + " :  100%";
			CheckUseIcon1 = true;
		} 
		else 
		{
			addsuccess.text = GameConfig.GetString ("EIS_SMELT_STONE") + " :  0%";
			CheckUseIcon1 = false;
		}
		// With no equipment selected, these defaults stand and the rate and price labels keep
		// their old text.
		iscoins = true;
		enoughtprice = false;
		
		if(UIInsetStonePanel.Instance.kItem_equip != null)
		{
			basesuccess.text = GameConfig.GetString ("LBL_BASESUCCESS") + "[60b800]" + InsetStoneCalCulate.GetBaseSuccess (UIInsetStonePanel.Instance.kItem_equip);
			finalsuccess.text = GameConfig.GetString ("LBL_FINALSUCCESS") + "[60b800]" + InsetStoneCalCulate.GetFinalSuccess (UIInsetStonePanel.Instance.kItem_equip);
			int tprice = 0;
			
			// A true result means the price is in Gold and shows the coin icon; false means
			// VipGold and the diamond icon. In both cases tprice is the amount that gets compared.
			if (InsetStoneCalCulate.GetHitHolePrice (UIInsetStonePanel.Instance.kItem_equip,out tprice)) 
			{
				coins.enabled = true;
				diamond.enabled = false;
				price.text = tprice.ToString ();
				iscoins = true;
				if (tprice <= Hero.MyHero.Gold) 
				{
					enoughtprice = true;
				}
				else
				{
					enoughtprice = false;
				}
				// Owning the second helper with its toggle on shows the price as 0 and sets
				// CheckUseIcon2, while enoughtprice keeps its result against tprice.
				if (Hero.MyHero.HeroBackpack.GetItemAmount (item2_UID) >= 1 && UseIcon2) 
				{
					price.text = "0";
					CheckUseIcon2 = true;
					
				} 
				else 
				{
					
					CheckUseIcon2 = false;
				}
			} 
			else 
			{
				coins.enabled = false;
				diamond.enabled = true;
				iscoins = false;
				price.text = tprice.ToString ();
				if (tprice <= Hero.MyHero.VipGold) 
				{
					enoughtprice = true;
				}
				else
				{
					enoughtprice = false;
				}
				if (Hero.MyHero.HeroBackpack.GetItemAmount (item2_UID) >= 1 && UseIcon2) 
				{
					price.text = "0";
					CheckUseIcon2 = true;

				} 
				else 
				{ 
					CheckUseIcon2 = false;
				}
			}
		}
	}
	
	
}
