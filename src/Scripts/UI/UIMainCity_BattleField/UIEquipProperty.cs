/*
 * Fills an equipment tooltip panel from an InvGameItem. ShowItemDetails first blanks every label
 * through EmpertyLables, then writes base stats, added properties, enchant, identified hidden
 * properties, inset stones, suit bonuses, full-set enhance bonuses and blessing bonuses. Last, it
 * asks the UITable under Grids to lay itself out again. Several sections append with +=, so the
 * reset must run before any writing. Icon rows come from grid helpers: square grids get a row
 * count through squareNum, UIEquipPropertySoulGrid keeps ten star sprites, and UIInsetStoneGrids
 * builds one slot per stone_list entry. UIEquipPropertyReturn resets two panels of the property
 * window when clicked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIEquipProperty : MonoBehaviour
{
	/// <summary>
	/// Scratch buffer for the localized text of the property being formatted; each loop below
	/// overwrites it before use, and EmpertyLables clears it.
	/// </summary>
	private string strTmp;
	public UILabel BaseTitleName;
	public UILabel BaseEquipType;
	public UILabel BaseAtkType;
	public UILabel BaseAttack;
	public UILabel BaseEquipBound;
	public UILabel BaseRoleType;
	public UILabel BaseLimitLvl;
	public UILabel BaseCurDurability;
	public UILabel BaseBaseDetail;
	public UISprite BaseFireTexture;
	public UISprite EquipIcon;
	public UIWidget IconColor;
	
	public UILabel ADDPropertyTitle;
	public UILabel ADDDetail;
	
	public UILabel EnchantTitle;
	public UILabel EnchantDetail;
	
	public UILabel IdentifyTitle;
	public UILabel IdentifyDetail;
	
	public UILabel AddStoneTitle;
	public UILabel AddStoneDetail;
	
	public UILabel SuitPropertyTitle;
	public UILabel SuitDetail;
	
	public UILabel AllEnhanceTitle;
	public UILabel AllEnhanceDetail;
	
	public UILabel GodblessTitle;
	public UILabel GodblessDetail;
	
	public UILabel Description;
	public UILabel price;
	
	public GameObject Grids;
	public GameObject AddGrids;
	public GameObject IdentifyGrids;
	public GameObject AddstoneGrids;
	public GameObject SoulStarGrids;
	public GameObject EnchantGrids;
	public GameObject AllEquipGrids;
		
	/// <summary>
	/// Pass isbaseitem true to show a catalogue item rather than an owned one: the score line and
	/// the identify section are skipped, and base attack or defence shows as "???". A null item or
	/// an item without baseItem leaves the panel unchanged.
	/// </summary>
	public void ShowItemDetails(InvGameItem item, bool isbaseitem = false)
	{
		if(null == item || null == item.baseItem)
			return;

		EmpertyLables();	
		ItemBase baseItem = item.baseItem;
		
		BaseTitleName.text = item.nameHtml;

		IconColor.color = null != item ? item.ItemColor : Color.white;
		IconColor.enabled = true;
		EquipIcon.atlas = baseItem.iconAtlas;
		EquipIcon.spriteName = baseItem.iconName;
		EquipIcon.MakePixelPerfect();	
		// Equipment score is shown only for owned items that are equipment and neither drugs nor
		// skill books.
		if(!isbaseitem)
		{
			if(	item.baseItem.type != (int)EItemType.EIT_DRUG &&
				item.baseItem.type != (int)EItemType.EIT_SKILL_BOOK &&
				item.IsEquip() )
			{
				string strequipscore = GameConfig.GetString("TIP_EQUIPSCORE") + "\n[ffff00]" + item.GetEquipGS();
				BaseBaseDetail.text = strequipscore;
			}
			else
			{
				BaseBaseDetail.text = string.Empty;
			}
		}
		
		// The badge sprite follows the base item's stats: attack wins over defence, and an item
		// with neither gets the ring sprite.
		if(BaseFireTexture != null)
		{
			if(item.baseItem.atkValue > 0)
			{
				BaseFireTexture.spriteName = "FireTextrue_atk";
				BaseFireTexture.MakePixelPerfect();
				BaseFireTexture.enabled = true;
			}
			else if(item.baseItem.defValue > 0)
			{
				BaseFireTexture.spriteName = "FireTextrue_defend";
				BaseFireTexture.MakePixelPerfect();
				BaseFireTexture.enabled = true;
			}
			else
			{	//饰品
				BaseFireTexture.spriteName = "FireTextrue_ring";
				BaseFireTexture.MakePixelPerfect();
				BaseFireTexture.enabled = true;
			}
		}
		
		// An unbound item of at least practical quality that is equipment gets the bind-label
		// text, BindFlag 1 gets the bonded text, and every other case leaves the label empty.
		if(item.BindFlag == 0 && item.ItemQuality >= (int)EQUIPQULITYPE.EQUIPQULITYPE_PRATICAL && item.IsEquip())
		{
			BaseEquipBound.text = GameConfig.GetString("TIP_BOND_LABEL");
		}
		else if(item.BindFlag == 1)
		{
			BaseEquipBound.text = GameConfig.GetString("TIP_BONDED");
		}
		else
		{
			BaseEquipBound.text = string.Empty;
		}
		
		EItemType etype = (EItemType)baseItem.type;
		// The enum name doubles as the lookup key for the localized type name.
		BaseEquipType.text = GameConfig.GetString(etype.ToString());
		// Item types ordered after EIT_NO_EQUIP_START are treated as non-equipment and only get
		// description and price; everything else takes the equipment branch below.
		if(etype > EItemType.EIT_NO_EQUIP_START)
		{
			if(baseItem != null)
			{
				Description.text = "[e25100]" + baseItem.description + "\n";
				price.text = "[ffdc00]" + item.SellPrice + "\n";
			}
			
		}
		else
		{
				// The class line appears only for role-limited items, and the class name is tinted
				// red when the hero fails TestRoleLimit.
				if(item.baseItem.limitrole != (int)RoleType.ROLE_COMMON)
				{
					if(Hero.MyHero.TestRoleLimit(item.baseItem.limitrole))
					{
						BaseRoleType.text = GameConfig.GetString("UI_FRD_CLASS") + ": " +
						GameConfig.GetRoleClassName(item.baseItem.limitrole);
					}
					else
					{
						BaseRoleType.text = GameConfig.GetString("UI_FRD_CLASS") + ": " + 
						ItemTipPanel.kRed + 
						GameConfig.GetRoleClassName(item.baseItem.limitrole);
					}
				}
			
			// Both blocks write the same two labels, so when attack and defence are both positive
			// the defence text is what remains. The green "+" part is added only when
			// GetAtkDefValue_B returns more than zero.
			if(item.Atkvalue > 0 || item.DefValue > 0)
			{
				if(item.Atkvalue>0)
				{
					if(GameUIEquipment.Instance != null)
						BaseAttack.text = "[ffff00]" + item.Atkvalue;
					if(GameUIEquipment.Instance != null && GameUIEquipment.Instance.GetAtkDefValue_B(item)>0)
						BaseAttack.text = BaseAttack.text + "+[00ff00]"+ GameUIEquipment.Instance.GetAtkDefValue_B(item);
					BaseAtkType.text = "[ffffff]" + GameConfig.GetString("TIP_ATK_LABEL");
				}
				if(item.DefValue>0)
				{
					if(GameUIEquipment.Instance != null)
						BaseAttack.text = "[ffff00]" + item.DefValue;
					if(GameUIEquipment.Instance != null && GameUIEquipment.Instance.GetAtkDefValue_B(item)>0)
						BaseAttack.text = BaseAttack.text + "+[00ff00]"+ GameUIEquipment.Instance.GetAtkDefValue_B(item);
					BaseAtkType.text = "[ffffff]" + GameConfig.GetString("TIP_DEF_LABEL");
				}
			}
			else
			{
				// Catalogue items with no rolled values still show which stat kind they carry,
				// with the number hidden as "???".
				if(isbaseitem)
				{
					if(item.baseItem.atkValue > 0)
					{
						if(GameUIEquipment.Instance != null)
							BaseAttack.text = "[ffff00]???";
						BaseAtkType.text = "[ffffff]" + GameConfig.GetString("TIP_ATK_LABEL");
					}
					if(item.baseItem.defValue > 0)
					{
						if(GameUIEquipment.Instance != null)
							BaseAttack.text = "[ffff00]???";
						BaseAtkType.text = "[ffffff]" + GameConfig.GetString("TIP_DEF_LABEL");
					}
				}
				else
				{
					BaseAttack.text = string.Empty;
					BaseAtkType.text = string.Empty;
				}
			}

			BaseLimitLvl.text = "[ffffff]" + GameConfig.GetString("TIP_LIMITLEVEL") + "  [ffdc00]" + item.baseItem.limitlevel.ToString();
			// Drugs and skill books have no durability line.
			if(item.baseItem.type == (int)EItemType.EIT_DRUG || item.baseItem.type == (int)EItemType.EIT_SKILL_BOOK)
			{
				BaseCurDurability.text = string.Empty;
			}
			else
			{
				BaseCurDurability.text = "[ffffff]" + GameConfig.GetString("TIP_DURABILITY") + "  [ffdc00]" + 
					item.ShowDurability + "/" + item.ShowMaxDurability; 
			}
			

			if(AddGrids != null)
			{
				// squareNum is reset first and then raised once for every line added to ADDDetail,
				// so the grid draws exactly one marker per property line.
				AddGrids.GetComponent<UIequipSquareGrid>().squareNum = 0;
			}
			foreach(KeyValuePair<int,int> pair in item.EquipProperty)
			{
				EQUIP_PROPERTY eproperty = (EQUIP_PROPERTY)pair.Key;
				strTmp = GameConfig.GetString(eproperty.ToString());
				// Localized strings with a {0} slot take a value: -1 prints "???", values from 1
				// to 9 print "1", and larger values go through WaterRuleShowDigital. Strings
				// without a slot are printed as they are.
				if(strTmp.Contains("{0}"))
				{
					if(pair.Value == -1)
					{
						ADDDetail.text += ItemTipPanel.kBlue + string.Format(strTmp,"???") + "\n";
						if(AddGrids != null)
						{
							AddGrids.GetComponent<UIequipSquareGrid>().squareNum = AddGrids.GetComponent<UIequipSquareGrid>().squareNum + 1;
						}
					}
					else if(pair.Value < 10 && pair.Value > 0)
					{
						ADDDetail.text += "     " + ItemTipPanel.kBlue + string.Format(strTmp,"1") + "\n";
						if(AddGrids != null)
						{
							AddGrids.GetComponent<UIequipSquareGrid>().squareNum = AddGrids.GetComponent<UIequipSquareGrid>().squareNum + 1;
						}
					}
					else
					{
						// A property that also appears in SoulData gets its soul bonus appended in
						// the soul colour on the same line.
						if(item.SoulData.ContainsKey(pair.Key))
						{
							int soulvalue = item.SoulData[pair.Key];
							ADDDetail.text += "     " + ItemTipPanel.kBlue + string.Format(strTmp,Hero.WaterRuleShowDigital(pair.Value)) + ItemTipPanel.kSoulGreen + ' ' + GameConfig.GetString("EQUIP_SOUL") + soulvalue.ToString() + "\n";
						}
						else
						{
							ADDDetail.text += "     " + ItemTipPanel.kBlue + string.Format(strTmp,Hero.WaterRuleShowDigital(pair.Value)) + "\n";
						}
						if(AddGrids != null)
						{
							AddGrids.GetComponent<UIequipSquareGrid>().squareNum = AddGrids.GetComponent<UIequipSquareGrid>().squareNum + 1;
						}
					}
				}
				else
				{
					ADDDetail.text += "     " + ItemTipPanel.kBlue + strTmp + "\n";
					if(AddGrids != null)
					{
						AddGrids.GetComponent<UIequipSquareGrid>().squareNum = AddGrids.GetComponent<UIequipSquareGrid>().squareNum + 1;
					}
				}
			}

			// The section title is set only when at least one property line was written, so an
			// item without added properties shows no empty header.
			if(ADDDetail.text != string.Empty)
			{
				ADDPropertyTitle.text = GameConfig.GetString("TIP_ADDPROPERTY");
			}
			if(AddGrids != null)
			{
				AddGrids.GetComponent<UIequipSquareGrid>().refreshGrid();
			}
			
			if(SoulStarGrids != null)
			{
				UIEquipPropertySoulGrid Soulgrid = SoulStarGrids.GetComponent<UIEquipPropertySoulGrid>();
				Soulgrid.refreshGrid(item);
			}
			
			// An enchant shows as one line named by its ID cast to EQUIP_PROPERTY, with one grid
			// square; ID 0 means no enchant and clears both.
			if(EnchantGrids != null)
			{
				if(item.m_EnchantID != 0)
				{
					EnchantGrids.GetComponent<UIequipSquareGrid>().squareNum = 1;
					EnchantDetail.text += ItemTipPanel.kBlue + "     " + 
						GameConfig.GetString(((EQUIP_PROPERTY)item.m_EnchantID).ToString());
				}
				else
				{
					EnchantGrids.GetComponent<UIequipSquareGrid>().squareNum = 0;
					EnchantDetail.text = string.Empty;
				}
				if(EnchantDetail.text != string.Empty)
				{
					EnchantTitle.text = GameConfig.GetString("TIP_ENCHANT_PROPERTY");
				}
				EnchantGrids.GetComponent<UIequipSquareGrid>().refreshGrid();
			}
			
			if(!isbaseitem)
			{
				if(IdentifyGrids != null)
				{
					IdentifyGrids.GetComponent<UIequipSquareGrid>().squareNum = 0;
				}
				
				// Hidden properties are listed only for quality 2 and above. While the item is
				// unidentified, each one shows as "???", which reveals how many there are but not
				// what they are.
				if(item.ItemQuality >= 2 && item.HideEquipProperty.Count > 0)
					foreach(KeyValuePair<int,int> pair in item.HideEquipProperty)
				    {
						if(item.IsIdentify == 0)
						{
							IdentifyDetail.text +=  ItemTipPanel.kBlue2 + "     ???\n";
							if(IdentifyGrids != null)
							{
								IdentifyGrids.GetComponent<UIequipSquareGrid>().squareNum = IdentifyGrids.GetComponent<UIequipSquareGrid>().squareNum + 1;
							}
						}
						else
						{
							EQUIP_PROPERTY eproperty = (EQUIP_PROPERTY)pair.Key;
							strTmp = GameConfig.GetString(eproperty.ToString());
							if(strTmp.Contains("{0}"))
							{
								if(pair.Value == -1)
								{
									IdentifyDetail.text +=  ItemTipPanel.kBlue2 + "     " + string.Format(strTmp,"???") + "\n";
									if(IdentifyGrids != null)
									{
										IdentifyGrids.GetComponent<UIequipSquareGrid>().squareNum = IdentifyGrids.GetComponent<UIequipSquareGrid>().squareNum + 1;
									}
								}
								else if(pair.Value < 10 && pair.Value > 0)
								{
									// For values 1 to 9 a star rating is added whenever
									// identify_star has the key; for larger values the stored star
									// entry must also be non-zero.
									if(item.identify_star.ContainsKey(pair.Key))
									IdentifyDetail.text +=  "     " + ItemTipPanel.kBlue2 + string.Format(strTmp,"1") + "  (" + 
											(GetStarNum(item.identify_star[pair.Key],pair.Value,item)).ToString() + GameConfig.GetString("LBL_STAR") + ")\n";
									else
										IdentifyDetail.text +=  "     " + ItemTipPanel.kBlue2 + string.Format(strTmp,"1") + "\n";
									if(IdentifyGrids != null)
									{
										IdentifyGrids.GetComponent<UIequipSquareGrid>().squareNum = IdentifyGrids.GetComponent<UIequipSquareGrid>().squareNum + 1;
									}
								}
								else
								{
									if(item.identify_star.ContainsKey(pair.Key) && item.identify_star[pair.Key] != 0)
									{
									IdentifyDetail.text += ItemTipPanel.kBlue2 + "     " + string.Format(strTmp,Hero.WaterRuleShowDigital(pair.Value)) + "  (" + 
											(GetStarNum(item.identify_star[pair.Key],pair.Value,item)).ToString() + GameConfig.GetString("LBL_STAR") + ")\n";
									}
									else
									{
										IdentifyDetail.text += ItemTipPanel.kBlue2 + "     " + string.Format(strTmp,Hero.WaterRuleShowDigital(pair.Value)) + "\n";
									}
									if(IdentifyGrids != null)
									{
										IdentifyGrids.GetComponent<UIequipSquareGrid>().squareNum = IdentifyGrids.GetComponent<UIequipSquareGrid>().squareNum + 1;
									}
								}
							}
							else
							{
								IdentifyDetail.text += ItemTipPanel.kBlue2 + "     " + strTmp + "\n";
								if(IdentifyGrids != null)
								{
									IdentifyGrids.GetComponent<UIequipSquareGrid>().squareNum = IdentifyGrids.GetComponent<UIequipSquareGrid>().squareNum + 1;
								}
							}
						}
				    }
			
				
				if(IdentifyDetail.text != string.Empty)
				{
				    IdentifyTitle.text = GameConfig.GetString("LBL_IDENTIFYTITLE");
				}
				if(IdentifyGrids != null)
				{
				    IdentifyGrids.GetComponent<UIequipSquareGrid>().refreshGrid();
				}
			}

			if(AddstoneGrids != null)
			{
		        UIInsetStoneGrids Stongrid = AddstoneGrids.GetComponent<UIInsetStoneGrids>();
		        Stongrid.squareNum = 0;
		        Stongrid.stone_list.Clear();
			    // Every non-zero hole gets a stone_list entry keyed by hole index and adds two
			    // blank lines to AddStoneDetail, so the label grows by one stone row per filled
			    // hole.
			    for(int i = 0; i < item.m_HoleData.Length; i++)
			    {
					if(item.m_HoleData[i] != 0)
					{
						AddStoneDetail.text += "\n\n";
						ItemBase stonebase = GameConfig.Instance.ItemDatabase.FindItemByID(item.m_HoleData[i]);
						// A stone ID missing from the item database is still recorded as null so
						// the grid keeps a slot for it with its icon hidden.
						if(stonebase == null)
						{
							Stongrid.stone_list.Add(i,null);
							continue;
						}
						// A fresh InvGameItem with a new UID is built only so the grid can read
						// the stone's icon and colour.
						InvGameItem curStone = new InvGameItem(InvGameItem.GetItemUID(),stonebase);
						
						Stongrid.stone_list.Add(i,curStone);
					}
				}
				Stongrid.refreshGrid();
			}
			

			if(AddStoneDetail.text != string.Empty)
			{
				AddStoneTitle.text = GameConfig.GetString("TIP_STONEINSET");
			}
			
			// Suit ID 0 means the item belongs to no suit. The suit description is built as one
			// string and written to SuitDetail in a single assignment.
			int suitId = SuitManager.GetEquipSuit (item.baseItem.uid);
			if (suitId != 0) {
				int equipedNum = Hero.MyHero.GetSuitEquipedCount (suitId);

				string suitdescrip = string.Empty;
				Dictionary<int,int> suitvalue = null;
                suitdescrip += string.Format(GameConfig.GetString("TIPITEMSUIT"), SuitManager.GetSuitName(suitId)) + "\n";
				suitvalue = SuitManager.m_SuitData [suitId];
				// Slots 2 to 7 of the suit row hold member item IDs, and the list ends at the
				// first 0. Members the hero has equipped are green, the rest grey.
				for (int i = 2; i <= 7; i++) {
					int itemuid = suitvalue [i];
					if (itemuid == 0)
						break;
					ItemBase curItem = GameConfig.Instance.ItemDatabase.FindItemByID (itemuid);
					if (curItem != null) {
						if (Hero.MyHero.HasEquippedByType (itemuid)) {
							suitdescrip += "[0ac80a] " + curItem.name + "\n";
						} else {
							suitdescrip += "[949494] " + curItem.name + "\n";
						}
					}
				}
				
				int samevalue = 0;
				// From slot 8 the row holds triples of property, value and required piece count,
				// read at 8, 11, 14 and 17 and stopping at a property of 0. A count header is
				// printed only when the count differs from the previous triple. Example: with 3
				// pieces equipped and counts 2, 2, 4, there is a red "2" header, two blue lines,
				// then a grey "4" header and a grey line.
				for (int i = 8; i < 20; i+=3) {
					if (suitvalue [i] == 0)
						break;
					int curnum = suitvalue [i + 2];
					bool iscolor = equipedNum >= curnum ? true : false;
					if (samevalue != curnum) {
						if(iscolor)
						{
							suitdescrip += ItemTipPanel.kRed + string.Format (GameConfig.GetString ("TIPITEMSUITCOUNT"), curnum) + "\n";
						}
						else
						{
							suitdescrip += "[949494]" + string.Format (GameConfig.GetString ("TIPITEMSUITCOUNT"), curnum) + "\n";
						}
					}
					samevalue = curnum;
					EQUIP_PROPERTY Eproperty = (EQUIP_PROPERTY)suitvalue [i];
					strTmp = GameConfig.GetString (Eproperty.ToString ());
					strTmp = string.Format (strTmp, Hero.WaterRuleShowDigital (suitvalue [i + 1]));
					if (iscolor) {
						suitdescrip += ItemTipPanel.kBlue + "     " + strTmp + "\n";
					} else {
						suitdescrip += "[949494] " + strTmp + "\n";	
					}
					
				}
				if (SuitDetail != null) {
					SuitDetail.text = suitdescrip;
				} else {
					SuitDetail.text = string.Empty;
				}
			}
			
			
			// Full-set enhance shows six fixed rows for levels 7 to 12. A row is blue when the
			// hero's full-set enhance level for this item is at least that level, otherwise grey;
			// for example level 9 lights rows 7, 8 and 9.
			if(item.IsNormalEquip() && AllEquipGrids != null)
			{
				AllEnhanceTitle.text = GameConfig.GetString("ALL_EQUIP");
				int enhancelevel = Hero.MyHero.GetAllEnhanceLevel(item.ItemUID);
				AllEquipGrids.GetComponent<UIequipSquareGrid>().squareNum = 6;
				for(int i = 7;i <= 12;i ++)
				{
					if(i <= enhancelevel)
					{
						AllEnhanceDetail.text += ItemTipPanel.kBlue;
					}
					else
					{
						AllEnhanceDetail.text += ItemTipPanel.kGrey;
					}
					AllEnhanceDetail.text += GameConfig.GetString("ALL_ENHANCE_PROPERTY") + '+' + i.ToString();
					EnhancePercentData data = EnhancePercent.GetEnhancePercent(i);
					if(data != null)
					{
						EQUIP_PROPERTY pro = (EQUIP_PROPERTY)data.m_AllEquipProperty;
						int value =  Hero.WaterRuleShowDigital(data.m_AllEquipPropertyValue);
						// Two-digit levels get two spaces and one-digit levels four, so the
						// property text lines up under each other.
						if(i >= 10)
							AllEnhanceDetail.text += "  ";
						else
							AllEnhanceDetail.text += "    ";
						AllEnhanceDetail.text += string.Format(GameConfig.GetString(pro.ToString()),value.ToString()) + "\n";
					}
				}
				AllEquipGrids.GetComponent<UIequipSquareGrid>().refreshGrid();
			}
		}
		// 添加祝福显示
		if(GodblessTitle != null)
		{
			if(item.m_GodBlessLevel > 0)
			{
				GodblessTitle.text = string.Format(GameConfig.GetString("GODBLESS_ITEMTIP"), item.m_GodBlessLevel);
				string GodblessProperties = ItemTipPanel.kBlue;
				// The blessing table row is level minus one, so level 1 reads row 0.
				int curlv = item.m_GodBlessLevel - 1;				
				int shift = 6;
				// Table columns 7 to 31 map to properties 1 to 25 by subtracting 6. Only
				// properties the item already has in EquipProperty are listed, each with that
				// column's value.
				for (int prop_idx = 7; prop_idx < 32; prop_idx++)
				{
					int adjdx = prop_idx - shift;
					EQUIP_PROPERTY eproperty = (EQUIP_PROPERTY)adjdx;
					if(item.EquipProperty.ContainsKey((int)eproperty))
					{
						int val = GodBlessConfig.m_GodBlessList[curlv, prop_idx];
						string strGodblessTmp = GameConfig.GetString(eproperty.ToString());
						if(strGodblessTmp.Contains("{0}"))
						{
							GodblessProperties += string.Format(strGodblessTmp, val);
						}
						else
						{
							GodblessProperties += strGodblessTmp;
						}
						GodblessProperties += "\n";
					}
				}
				
				int curval = 0;
				// One extra slot-specific bonus is added by item type: head and leg, necklace and
				// ring, shoe and hand, then weapon or body slot. It is added only when its table
				// value is positive.
				if (item.GetItemType() == (int)EItemType.EIT_Head || item.GetItemType() == (int)EItemType.EIT_Leg)
				{
					if((curval = GodBlessConfig.m_GodBlessList[curlv, (int)EGODBLESS_ATTR.Egodbless_helmet]) > 0)
					{
						GodblessProperties += string.Format(GameConfig.GetString("GODBLESS_ATTR_HELMET"), curval);	
					}
				}
				else if (item.GetItemType() == (int)EItemType.EIT_Necklace || item.GetItemType() == (int)EItemType.EIT_Ring)
				{
					if((curval = GodBlessConfig.m_GodBlessList[curlv, (int)EGODBLESS_ATTR.Egodbless_necklace]) > 0)
					{
						GodblessProperties += string.Format(GameConfig.GetString("GODBLESS_ATTR_NECKLACE"), curval);
					}
				}
				else if (item.GetItemType() == (int)EItemType.EIT_Shoe || item.GetItemType() == (int)EItemType.EIT_Hand)
				{
					if((curval = GodBlessConfig.m_GodBlessList[curlv, (int)EGODBLESS_ATTR.Egodbless_shoe]) > 0)
					{
						GodblessProperties += string.Format(GameConfig.GetString("GODBLESS_ATTR_SHOE"), curval);
					}
				}
				else if(item.baseItem.slot == EQUIP_PART.EPART_WEAPON || item.baseItem.slot == EQUIP_PART.EPART_BODY)
				{
					if((curval = GodBlessConfig.m_GodBlessList[curlv, (int)EGODBLESS_ATTR.Egodbless_weapon]) > 0)
					{
						GodblessProperties += string.Format(GameConfig.GetString("GODBLESS_ATTR_WEAPON"), curval);	
					}
				}
				
				GodblessDetail.text = GodblessProperties;				
			}
			else
			{
				GodblessTitle.text = GodblessDetail.text = string.Empty;
			}
		}
		
		// Description and price are written for every item here, including the non-equipment
		// branch above.
		if(baseItem != null)
		{
			Description.text = "[e25100]" + baseItem.description + "\n";
			price.text = "[ffdc00]" + item.SellPrice + "\n";
		}
		// The table is flagged to lay itself out again only after all section texts and grids have
		// been updated, so rows are placed with their final sizes.
		Grids.GetComponent<UIDetailDisableTween>().DisableTween(item);
		
		Grids.GetComponent<UITable>().repositionNow = true;
	}
	
	/// <summary>
	/// Clears every label that ShowItemDetails fills or appends to, so text from the previously
	/// shown item never carries over. The badge, enchant and full-set labels are null-checked
	/// because their references may be unassigned.
	/// </summary>
	private void EmpertyLables()
	{
		IconColor.enabled = false;
		strTmp = string.Empty;
		BaseTitleName.text = string.Empty;
		BaseEquipType.text = string.Empty;
		BaseAtkType.text = string.Empty;
		BaseAttack.text = string.Empty;
		BaseEquipBound.text = string.Empty;
		BaseRoleType.text = string.Empty;
		BaseLimitLvl.text = string.Empty;
		BaseCurDurability.text = string.Empty;
		BaseBaseDetail.text = string.Empty;
		if(BaseFireTexture != null)
			BaseFireTexture.enabled = false;
		ADDPropertyTitle.text = string.Empty;
		ADDDetail.text = string.Empty;
		IdentifyTitle.text = string.Empty;
		IdentifyDetail.text = string.Empty;
		AddStoneTitle.text = string.Empty;
		AddStoneDetail.text = string.Empty;
		SuitPropertyTitle.text = string.Empty;
		SuitDetail.text = string.Empty;
		Description.text = string.Empty;
		price.text = string.Empty;
		if(EnchantTitle != null )
			EnchantTitle.text = string.Empty;
		if( EnchantDetail != null )
			EnchantDetail.text = string.Empty;
		if(AllEnhanceTitle != null )
			AllEnhanceTitle.text = string.Empty;
		if( AllEnhanceDetail != null )
			AllEnhanceDetail.text = string.Empty;
	}
	
	/// <summary>
	/// Rates a hidden property from 1 to 10 stars with integer math: value times 10 divided by the
	/// rule's reference value in slot 2, also divided by the item's internal level when slot 3 is
	/// 1. Example: value 45, reference 50 and internal level 1 gives 450 / 50 / 1 = 9 stars.
	/// Results below 1 become 1 and results above 10 become 10, and an unknown rule ID returns 1.
	/// </summary>
	private int GetStarNum(int id, int CurNum, InvGameItem item)
	{
		if(!DropRuleManager.m_EquipProperty.ContainsKey(id))
		{
			return 1;
		}
		int starnum = 1;
		foreach(int key in DropRuleManager.m_EquipProperty.Keys)
		{
			if(key == id)
			{
				if(DropRuleManager.m_EquipProperty[key][3] == 1)
				{
					starnum = CurNum * 10 / DropRuleManager.m_EquipProperty[key][2] / item.ItemInternalLevel;	
					if(starnum <= 0) return (int)1;
					if(starnum >= 10) return (int)10;
					return starnum;
				}
				else
				{
					starnum = CurNum * 10 / DropRuleManager.m_EquipProperty[key][2];
					if(starnum <= 0) return (int)1;
					if(starnum >= 10) return (int)10;
					return starnum;
				}
			}
		}
		return 1;        
	}
}

public class UIEquipPropertyReturn : MonoBehaviour
{
	void OnClick()
	{
		GameUIEquipProperty Prop = GameUIEquipProperty.Instance;

		// Both panels get the same clip range, with y set to -300, and the same local position.
		// The property window is then shown with a null item and E_NONE.
		Vector4 tmp = Prop.panel1.GetComponent<UIPanel>().clipRange;
		tmp.y = -300;
		Prop.panel1.GetComponent<UIPanel>().clipRange = tmp;
		Prop.panel1.transform.localPosition = new Vector3(-173f, 290f, 0);
		
		Prop.panel2.GetComponent<UIPanel>().clipRange = tmp;
		Prop.panel2.transform.localPosition = new Vector3(-173f, 290f, 0);
		
		Prop.showitem(null, true, false, GameUIEquipProperty.E_WHERE.E_NONE);
	}
}

/// <summary>
/// Keeps exactly ten star sprites under this object and colours them from the item's soul upgrade
/// results.
/// </summary>
public class UIEquipPropertySoulGrid : MonoBehaviour
{
	public GameObject m_SoulStar;
		
	public void refreshGrid(InvGameItem item)
	{
		if(item == null)
			return;
		
		int delta = 0;
		int needed = 10;
		
		// Surplus children are removed with DestroyImmediate so childCount drops at once and
		// GetChild(0) reaches the next child on every pass.
		int cur = transform.childCount;
			
		if (needed > cur)
		{
			delta = needed - cur;
			if (delta > 0)
			{
				for (int i = 0; i < delta; i++)
				{
					NGUITools.AddChild(gameObject, m_SoulStar); 
				}
			}
		}
		else if (cur > needed)
		{
			delta = cur - needed;
			if (delta > 0)
			{
				for (int i = 0; i < delta; i++)
				{
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
		}
		
		int index = 0;

		if (m_SoulStar != null && transform.childCount > 0)
		{
			for (int i = 0; i < 10; ++i)
			{
						
				 GameObject go = transform.GetChild(index).gameObject;
				 index++;

				UISprite sprite = go.GetComponent<UISprite>();
				go.name = i.ToString();
				// Success is checked first, so it wins where the two ranges overlap. Example: 3
				// successes and 2 failures give stars 0 to 2 success, 8 and 9 failed, and 3 to 7
				// empty.
				if(i < item.m_ESoulTimes)
				{
					sprite.spriteName = "Star_success";
				}
				else if(i >= 10 - item.m_ESoulFail)
				{
					sprite.spriteName = "Star_loser";
				}
				else
				{
					sprite.spriteName = "Star_empty";
				}
				
				sprite.MakePixelPerfect();
			}
		}
		this.transform.GetComponent<UIGrid>().repositionNow = true;
	}
}

/// <summary>
/// Shows one slot per entry in stone_list, filled by ShowItemDetails with keys equal to hole
/// indexes. squareNum is only reset by that caller and is never read here.
/// </summary>
public class UIInsetStoneGrids : MonoBehaviour
{
	public GameObject template;
	public Dictionary<int, InvGameItem> stone_list = new Dictionary<int, InvGameItem>();

	public int squareNum { get;set; }
	
	public void refreshGrid()
	{
		int delta = 0;
		int needed = stone_list.Count;
			
		int cur = transform.childCount;
			
		if (needed > cur)
		{
			delta = needed - cur;
			if (delta > 0)
			{
				for (int i = 0; i < delta; i++)
				{
					NGUITools.AddChild(gameObject, template); 
				}
			}
		}
		else if (cur > needed)
		{
			delta = cur - needed;
			if (delta > 0)
			{
				for (int i = 0; i < delta; i++)
				{
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
		}
		
		int index = 0;
		if(template != null && transform.childCount > 0)
		{
			if(stone_list.Count == 0)
				return;
			// Entries are read by keys 0 through Count minus one, one per child slot in order.
			for (int i = 0; i < stone_list.Count; i++ )
			{
				GameObject go = transform.GetChild(index).gameObject;
				index++;

				UIEquipPropertyAddStone tmpButton = go.GetComponent<UIEquipPropertyAddStone>();
				InvGameItem tmpAddItem = stone_list[i];
				if(tmpAddItem != null)
				{
					StoneCombineUID UIDstone = new StoneCombineUID();
					tmpButton.stonecolor.color = tmpAddItem.ItemColor;
					if(tmpAddItem.baseItem != null)
					{
						go.name = i.ToString();
						tmpButton.stone.enabled = true;
						tmpButton.stone.atlas = tmpAddItem.baseItem.iconAtlas;
						tmpButton.stone.spriteName = tmpAddItem.baseItem.iconName;
						tmpButton.stone.MakePixelPerfect();
						// The stone icon is halved after MakePixelPerfect, so repeated refreshes
						// halve it again unless the template resets the scale.
						tmpButton.stone.transform.localScale = tmpButton.stone.transform.localScale/2;
						tmpButton.stonecolor.enabled = false;
						UIDstone = StoneCombine.GetGemData(tmpAddItem.baseItem.uid);
					}
					else
					{
						tmpButton.stone.enabled = false;
						tmpButton.stonecolor.enabled = false;
					}
					tmpButton.lbl_stoneEffect.text = ReturnLable(UIDstone);
					tmpButton.lbl_stoneEffect.enabled = true;
				}
				else
				{
					tmpButton.stone.enabled = false;
					tmpButton.stonecolor.enabled = false;
					tmpButton.lbl_stoneEffect.enabled = false;
				}
			}
		}
		GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// Turns a gem's property type and value into its localized effect text. A null stone or type 0
	/// gives an empty string.
	/// </summary>
	private string ReturnLable(StoneCombineUID stone)
	{
		string returnstr = string.Empty;
		if(stone != null)
		{
	      EQUIP_PROPERTY eproperty = (EQUIP_PROPERTY)stone.type;
	      	returnstr = string.Format(GameConfig.GetString(eproperty.ToString()), stone.values);			
	      if(stone.type == 0)
	     	returnstr = string.Empty;
		}
	    return returnstr;
	}
	
}
