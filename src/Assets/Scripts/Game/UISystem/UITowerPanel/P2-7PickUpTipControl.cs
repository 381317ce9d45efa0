/*
 * Fills up to four gem icons and name labels from an item's hole data for a tip panel. The static
 * Instance is set in Awake. stoneSet resets every widget with Initialize and then shows one icon
 * for each hole that maps to gem data.
 */
using UnityEngine;

public class PickUpTipControl : MonoBehaviour
{
	public static PickUpTipControl mInstance;
	public static PickUpTipControl Instance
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
	public int stoneNum{get;set;}
	public UISprite stone1_check,stone2_check,stone3_check,stone4_check;
	public UILabel lbl_stone1,lbl_stone2,lbl_stone3,lbl_stone4;
	public UISprite stone1,stone2,stone3,stone4;

	/// <summary>
	/// Hides all twelve widgets and resets stoneNum to 1, so holes that stoneSet skips stay hidden.
	/// </summary>
	public void Initialize()
	{
		stone1_check.enabled =false;
		stone2_check.enabled =false;
		stone3_check.enabled =false;
		stone4_check.enabled =false;

		lbl_stone1.enabled = false;
		lbl_stone2.enabled = false;
		lbl_stone3.enabled = false;
		lbl_stone4.enabled = false;

		stone1.enabled =false;
		stone2.enabled =false;
		stone3.enabled =false;
		stone4.enabled =false;
		stoneNum =1;
	}

	/// <summary>
	/// m_HoleData must hold at least four entries. Holes with a value of 1 or less are skipped, as
	/// are values for which GetGemData returns null.
	/// </summary>
	public void stoneSet(InvGameItem item)
	{
		Initialize();
		StoneCombineUID stone = null;

		if(item.m_HoleData[0] >1)
		{
			stone =StoneCombine.GetGemData(item.m_HoleData[0]);
			if(stone != null){

				IconData(stone1,stone.BaseUID,lbl_stone1);
			}
		}

		if(item.m_HoleData[1] >1)
		{
			stone =StoneCombine.GetGemData( item.m_HoleData[1] );
			if(stone != null){
				IconData(stone2,stone.BaseUID,lbl_stone2);
			}
		}

		if(item.m_HoleData[2] >1)
		{
			stone =StoneCombine.GetGemData( item.m_HoleData[2] );
			if(stone != null){
				IconData(stone3,stone.BaseUID,lbl_stone3);
			}
		}

		if(item.m_HoleData[3] >1)
		{
			stone =StoneCombine.GetGemData( item.m_HoleData[3] );
			if(stone != null){
				IconData(stone4,stone.BaseUID,lbl_stone4);
			}
		}
	}

	/// <summary>
	/// A temporary InvGameItem is built from the item definition only to read its icon atlas,
	/// sprite name and coloured name.
	/// </summary>
	public void IconData(UISprite icon,int UID,UILabel lblstr)
	{
		ItemBase stonedata =GameConfig.Instance.ItemDatabase.FindItemByID((int)UID);
		InvGameItem itemStone = new InvGameItem(InvGameItem.GetItemUID(),stonedata);
		icon.atlas = itemStone.baseItem.iconAtlas;
		icon.spriteName = itemStone.baseItem.iconName;
		lblstr.text = itemStone.nameHtml;
		lblstr.enabled = true;

		// MakePixelPerfect sets the sprite to its native size, so halving the scale afterwards
		// shows it at half size. Reversing the order would undo the halving.
		icon.MakePixelPerfect();
		icon.transform.localScale = icon.transform.localScale /2;
		icon.enabled =true;
	}
	private string ReturnLable(StoneCombineUID stone)
	{
		string lblStr =string.Empty;
		switch(stone.type)
		{
			case 1:
				lblStr =string.Format(GameConfig.GetString("EQUIP_PROPERTY_ATK_VALUE"), ( "[006657]" + stone.values));
				lbl_stone1.text =lblStr ;
				break;
			case 2:
				lblStr =string.Format(GameConfig.GetString("EQUIP_PROPERTY_DEF_VALUE"),("[006657]"+ stone.values));
				lbl_stone1.text =lblStr ;
				break;
			case 3:
				lblStr =string.Format(GameConfig.GetString("EQUIP_PROPERTY_DODGE"),("[006657]"+ stone.values));
				lbl_stone1.text =lblStr ;
				break;
			case 4:
				lblStr =string.Format(GameConfig.GetString("EQUIP_PROPERTY_CRITICAL"),("[006657]"+ stone.values));
				lbl_stone1.text =lblStr ;
				break;
		}
		
		return lblStr;
	}
}
