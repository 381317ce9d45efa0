/*
 * Shows the identify-stone row: the stone's icon, its owned count and a toggle that makes
 * identifying free, otherwise the price in coins or diamonds. setData reads the backpack, the item
 * selected in UIEnhancePanel and the toggle. OnActivate flips the toggle and redraws.
 */
using UnityEngine;

public class IdentifyStoneTip : MonoBehaviour

{
	private const int EIT_IDENTIFYSTONE = 480001;
	
	public static IdentifyStoneTip mInstance;
	public static IdentifyStoneTip Instace
	{
		get{return mInstance;}
	}
	
	public UISprite	Icon;
	public UILabel 	Num;
	public UILabel 	Price;

	public bool ischecked
	{
		get;
		set;
	}
	public InvGameItem tItem
	{
		get;
		set;
	}
	public InvGameItem identifyItem
	{
		get;
		set;
	}
	public bool isfree
	{
		get;
		set;
	}
	
	public UISprite m_Check;
	
	void Awake()
	{
		mInstance = this;
		ischecked = false;
	}
	// Use this for initialization
	void Start () 
	{
		isfree = false;
	}
	
	public void setData()
	{
		ItemBase itemBase = GameConfig.Instance.ItemDatabase.FindItemByID( IdentifyStoneTip.EIT_IDENTIFYSTONE);
		InvGameItem mItem = new InvGameItem( InvGameItem.GetItemUID(), itemBase );
		// Scans every backpack slot; if several slots hold the stone, the last one found is kept.
		for (int i = 0, imax = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i < imax; i++) 
		{
			InvGameItem tItem0 = Hero.MyHero.HeroBackpack.GetItemByIndex (i);
			if (tItem0 != null && tItem0.baseItem.uid == IdentifyStoneTip.EIT_IDENTIFYSTONE) 
			{
				identifyItem = tItem0;
			} 
		}
		if (UIEnhancePanel.Instance.kItem != null) 
		{
			// Called for its side effect of setting IdentifyCalculate.iscoins for the selected
			// item, which the price branch below reads.
			IdentifyCalculate.GetIdentifyPrice (UIEnhancePanel.Instance.kItem);
		}
		Icon.atlas = mItem.baseItem.iconAtlas;
		Icon.spriteName = mItem.baseItem.iconName;
		Icon.MakePixelPerfect ();
		if(Hero.MyHero.HeroBackpack.GetItemAmount(mItem.baseItem.uid) >= 1)
		{
				Num.text = Hero.MyHero.HeroBackpack.GetItemAmount(mItem.baseItem.uid) + "/1";
				m_Check.enabled = true;
		}
		else
		{
				Num.text = "[ff0000]" + Hero.MyHero.HeroBackpack.GetItemAmount(mItem.baseItem.uid) + "/1";
				m_Check.enabled = false;
		}
		// With the toggle on and a stone owned, the price shows 0, and isfree is set only if the
		// scan found a stone. If no branch applies, the price label keeps its old text.
		if (ischecked && Hero.MyHero.HeroBackpack.GetItemAmount (mItem.baseItem.uid) >= 1) 
		{
				if (identifyItem != null) 
				{
					isfree = true;
				}
			    Price.text = GameConfig.GetString ("LBL_IDENTIFYRESULT") + " [c81919]0[-]";
		} 
		else if(UIEnhancePanel.Instance.kItem != null)  
		{
			if (IdentifyCalculate.iscoins == true) 
			{
				isfree = false;
				Price.text = GameConfig.GetString ("LBL_IDENTIFYRESULT") + IdentifyCalculate.GetIdentifyPrice (UIEnhancePanel.Instance.kItem) + GameConfig.GetString ("LBL_MONEY");
				
			} 
			else 
			{
				isfree = false;
				Price.text = GameConfig.GetString ("LBL_IDENTIFYRESULT") + IdentifyCalculate.GetIdentifyPrice (UIEnhancePanel.Instance.kItem) + GameConfig.GetString ("LBL_DIAMOND");
			}
		}
	}
	
	void OnActivate()
	{
		ischecked = !ischecked;
		setData();
	}
}
