/*
 * Shows a detail panel for one item being upgraded: its icon, name, owned and needed chip counts,
 * upgrade gold price and result text. Awake registers the component as the shared Instance, and
 * Start hides the panel. Callers set item first and then call setshow(true), which fills the
 * labels through setdata before it activates leftshowpanel.
 */
using UnityEngine;

public class UILupdateShowPanel : MonoBehaviour
{
	public GameObject leftshowpanel;
	
	public UISprite Icon;
	public UIWidget IconColor;
	public UILabel itemName;
	public UILabel itemNum;
	public UILabel Details;
	public UILabel dissatisfy;
	public GameObject Explain;
	
	public static UILupdateShowPanel mInstance;
	
	public InvGameItem item {get;set;}
	public static UILupdateShowPanel Instance
	{
		get { return mInstance; }
	}

	// Use this for initialization
	void Awake()
	{
		mInstance = this;
	}
	
	void Start ()
	{
		setshow(false);
	}
	
	public void setshow(bool b)
	{
		// Labels are refilled only when the panel is being shown; hiding it leaves their text as
		// it was.
		if(b)
		{
			setdata(item);
		}
		
		if(leftshowpanel.activeSelf!=b)
			leftshowpanel.SetActive(b);
	}
	
	public void setdata(InvGameItem Item)
	{
		if(Item != null)
		{
			Icon.atlas = Item.baseItem.iconAtlas;
			Icon.spriteName = Item.baseItem.iconName;
			Icon.MakePixelPerfect();
			
			IconColor.color = Item != null ? Item.baseItem.iconColor : Color.white;

			if (Item != null)
			{
				IconColor.enabled = true;
			}
			else
			{
				IconColor.enabled = false;
			}
			
			itemName.text = Item.nameHtml;
			
			int itemnum = Hero.MyHero.HeroBackpack.GetItemAmount(Item.baseItem.uid);
			int needitemnum = UIFixCalculate.GetNeedChipNumL(Item);
			// For example, owning 3 chips when 5 are needed shows "3/5" under a color tag, along
			// with the chip shortage message.
			if(itemnum < needitemnum )
			{
				itemNum.text = "[ed1c24]"+itemnum.ToString()+"/"+needitemnum.ToString();
				dissatisfy.text = "[ed1c24]"+GameConfig.GetString("LBL_UNFULLFILLCHIP");
			}
			else
			{
				itemNum.text = itemnum.ToString()+"/"+needitemnum.ToString();
				dissatisfy.text = string.Empty;
			}
			
			Details.text = string.Empty;
			Details.text += GameConfig.GetString("LBL_LUPDATEPRICE")+"\n";
			int chargenum =UIFixCalculate.GetChipLupdatePrice(Item);
			// This check writes dissatisfy after the chip check, so its outcome is what dissatisfy
			// finally shows.
			if( chargenum > Hero.MyHero.Gold )
			{
				Details.text += "[ed1c24]"+chargenum.ToString()+"\n";
				dissatisfy.text = "[ed1c24]"+GameConfig.GetString("LBL_UNFULLFILLMONEY");
			}
			else
			{
				Details.text += "[f6ff00]"+chargenum.ToString()+"G[-]\n";
				dissatisfy.text = string.Empty;
			}
			Details.text += GameConfig.GetString("LBL_LUPDATERESAULT")+": \n";
			Details.text += "[f6ff00]"+UIFixCalculate.GetEquipchipL(Item);
		}
	}
}
