/*
 * Shows the left panel of the quality-upgrade view for the item stored in the item property. The
 * panel shows the item's icon and name, the chips held in the backpack against the chips needed,
 * the upgrade price against the hero's gold, and the resulting quality. setshow(true) fills in the
 * data before it activates the panel, and Start hides the panel at load.
 */
using UnityEngine;
using Games.Item;
using Games.Pets;
using Games.GlobleDefine;
using Games.Mission;
public class UIQupdateShowPanel : MonoBehaviour {

	
	public GameObject leftshowpanel;
	
	public UISprite Icon;
	public UIWidget IconColor;
	public UILabel itemName;
	public UILabel itemNum;
	public UILabel Details;
	public UILabel dissatisfy;
	
	public GameObject Explain;
	public static UIQupdateShowPanel mInstance = null;
	
	public InvGameItem item {get; set;}
	public static UIQupdateShowPanel Instance
	{
	    get {return mInstance;}
	}
	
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
		if(b == true)
		{
			setdata(item);
		}
		// The panel is toggled only when its current state differs from the requested one.
		if(!(leftshowpanel.activeSelf.Equals(b)))
		{
			leftshowpanel.SetActive(b);
		}
	}
	public void setdata(InvGameItem Item)
	{
		if(Item != null)
		{
			Icon.atlas=Item.baseItem.iconAtlas;
			Icon.spriteName=Item.baseItem.iconName;
			Icon.MakePixelPerfect();
			IconColor.color = Item != null ? Item.baseItem.iconColor : Color.white;
			if(Item != null)
			{
				IconColor.enabled = true;
			}
			else
			{
				IconColor.enabled = false;
			}
			itemName.text = Item.nameHtml;
			
			int packagesum = Hero.MyHero.HeroBackpack.GetItemAmount(Item.baseItem.uid);
			int needsum = UIFixCalculate.GetNeedChipNumQ(Item);
			// Example: 3 held against 5 needed shows "3/5" behind a colour tag along with the
			// shortfall message; 5 of 5 shows a plain "5/5".
			if(packagesum < needsum)
			{
			itemNum.text = "[ed1c24]"+packagesum.ToString() + "/"+needsum.ToString();
			dissatisfy.text = "[ed1c24]"+GameConfig.GetString("LBL_UNFULLFILLCHIP");
			}
			else
			{
			itemNum.text = packagesum.ToString() + "/"+needsum.ToString();
			dissatisfy.text = string.Empty;
			}
			Details.text = string.Empty;
			Details.text += GameConfig.GetString("LBL_QUPDATEPRICE")+"\n";
			// The price is fetched from UIFixCalculate on each use; when it exceeds the hero's
			// gold, the price line gets the shortfall colour tag and the money message.
			if(UIFixCalculate.GetChipQupdatePrice(Item) > Hero.MyHero.Gold)
			{
			Details.text += ("[ed1c24]"+UIFixCalculate.GetChipQupdatePrice(Item)).ToString()+"\n";
			dissatisfy.text = "[ed1c24]"+GameConfig.GetString("LBL_UNFULLFILLMONEY");
			}
			else
			{
			Details.text += ("[f6ff00]"+UIFixCalculate.GetChipQupdatePrice(Item)).ToString()+"G[-]\n";
			dissatisfy.text = string.Empty;
			}
			Details.text += GameConfig.GetString("LBL_QUPDATERESAULT")+": \n";
			Details.text += ("[f6ff00]"+UIFixCalculate.GetEquipchipQ(Item));
		}
	}
}
