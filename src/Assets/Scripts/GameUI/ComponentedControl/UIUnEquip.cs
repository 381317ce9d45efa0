/*
 * Drives one action button in the item detail popup. SetFunction sets the button's label and
 * EquipBtnType. OnClick applies that action to GameUIEquipProperty.deliItem: equipping or
 * unequipping according to the static UnEquiped, quick slots, selling, dropping, chat, auction,
 * use, warehouse moves, split and merge. Stack counts come from input boxes whose callbacks send
 * the request. Paths that do not return early finish by calling showitem(null, ...). The static
 * equipment, m_tryMoveItem and UnEquiped are shared by all buttons, and ReplaceEquip lets other
 * code reuse the equip-or-swap step.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUnEquip : MonoBehaviour
{
	public int nIndex = 0;

	public UILabel m_lblButtonName;

	string m_functionName = null;

	public enum EquipBtnType
	{
		None = 0,			//什么功能也不做
		Equip,				//装备
		Quick1 ,			//快捷方式1
		Quick2  ,			//快捷方式2
		Sale ,				//出售
		SendToChat ,		//发送聊天内容
		Auction ,			//拍卖
		UseItem ,			//使用道具
		Drop ,				//丢弃
		GetAward ,			//拾取礼盒内容
        GetLotteryAward,    //拾取奖卡
		PutIntoWarehouse,	//装备放入
		TakeOutFromWarehouse, //装备取出	
		ItemSplit,			//材料分离
		ItemMerge,			//材料联合
	}
	
	/// <summary>
	/// Values other than 1 and 2 make the Equip button do nothing except reset the popup.
	/// </summary>
	public static int UnEquiped; //0 初始状态 1 unequip 2 equip
	[HideInInspector]
	public static InvEquipment equipment;
	
	
	/// <summary>
	/// The item being equipped or unequipped. It is static so that the static EquipOrChange and
	/// ReplaceEquip can reach it.
	/// </summary>
	static InvGameItem m_tryMoveItem;
	
	public EquipBtnType equipbtntype;

	/// <summary>
	/// The sell count from the input box. It is kept between the input callback and the final
	/// confirmation.
	/// </summary>
	int m_nCount;
	/// <summary>
	/// Reference to deliItem taken at click time, so the dialog callbacks act on the item that was
	/// clicked.
	/// </summary>
	InvGameItem m_trySellItem;

	/// <summary>
	/// Registry keyed by nIndex. Awake adds this button, and any button's OnDestroy empties it for
	/// all of them.
	/// </summary>
	public static Dictionary<int,UIUnEquip> ms_unEquip = new Dictionary<int,UIUnEquip>();

	void Awake()
	{
		ms_unEquip[nIndex] = this;
	}

	void OnDestroy()
	{
		ms_unEquip.Clear();
	}
	
	/// <summary>
	/// The label and the action are set together. OnClick only reads equipbtntype.
	/// </summary>
	public void SetFunction(string labelName, EquipBtnType btnType)
	{
		m_lblButtonName.text = labelName;
		equipbtntype = btnType;
	}
	
	void OnClick()
	{
		if(GameUIEquipProperty.deliItem != null)
		{
			m_trySellItem = GameUIEquipProperty.deliItem;
			switch(equipbtntype)
			{
			//装备 or 卸载
			case EquipBtnType.Equip:
				// During help flow 2, at step 3 or 5, equipping advances the guide.
				if (HelpFlowConfig.CurrentHelpFlowID == 2)
				{
					if (HelpFlowConfig.CurrentSequenceNumber == 3 || HelpFlowConfig.CurrentSequenceNumber == 5)
					{
						UnLock_Datas.Instance.ShowHelpFlow();
					}
				}

				// If the slot has no equipment, the last known one is kept, because the equip
				// paths below use the static field.
				if(UIEquipmentSlot.Instance.equipment != null)
				{
					equipment = UIEquipmentSlot.Instance.equipment;
				}
				if(GameUIEquipProperty.deliItem != null)
				{
					m_tryMoveItem = GameUIEquipProperty.deliItem;
					switch(UnEquiped)
					{
					
					case 1: //unequip
						if(Hero.MyHero.HeroBackpack.IsFull())
						{
							GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"), null);
						}
						else
						{
							// The full-backpack check above runs first, so the slot is only
							// emptied when the backpack has room for the item.
							equipment.Replace(m_tryMoveItem.baseItem.slot, null);

							Hero.MyHero.PickupDropItem(m_tryMoveItem, false);

							m_tryMoveItem.IsUpdated = true;
							Hero.MyHero.BoardCastEquipmentChanged();
							
						}
						break;
					case 2: //equip fail tip panel
						// Only wearable items go on. Items with BindFlag 0 and quality 2 or higher
						// first show the LBL_BONGQUEST box, which is answered in BONGQUEST.
						if(equipment.TestTargetToWear(m_tryMoveItem))
						{	
							if(m_tryMoveItem.BindFlag == 0 && m_trySellItem.ItemQuality >= 2)
							{
								GameUIMessageBox.DoMessageBox(GameConfig.GetString("LBL_BONGQUEST"), new GameUIMessageBox.MsgBoxResultHandler(BONGQUEST), false);
							}
							else
							{
								EquipOrChange();
							}
						}
					
						break;
					case 3:
						break;
						default:
						break;
					}
				}
				// Equip resets the popup here and again after the switch.
				GameUIEquipProperty.Instance.showitem(null, true, false, GameUIEquipProperty.E_WHERE.E_NONE);
				break;
				
			case EquipBtnType.Quick1:
				// Only ITEM_USEITEM items can be set. Quick1 writes shortcut index 0 and Quick2
				// writes index 1.
				if(m_trySellItem.baseItem.type == (int)ItemType.ITEM_USEITEM)
				{
					Hero.MyHero.heroShortCut.SetShortCutValue(false,0,m_trySellItem.baseItem.uid);
					Hero.MyHero.BoardCastItemChanged();
				}
				break;
			case EquipBtnType.Quick2:
				if(m_trySellItem.baseItem.type == (int)ItemType.ITEM_USEITEM)
				{
					Hero.MyHero.heroShortCut.SetShortCutValue(false,1,m_trySellItem.baseItem.uid);
					Hero.MyHero.BoardCastItemChanged();
				}
				break;
			case EquipBtnType.Sale:
				// A stack asks for a count first. A single item is refused if any m_HoleData value
				// exceeds 1; otherwise its unit price is confirmed.
				if(m_trySellItem.CountOfStack > 1)
				{
					GameUIMessageBox.DoInputBox(GameConfig.GetString("CONFIRM_SELL_ITEM_INPUT"), new GameUIMessageBox.InputBoxResultHandler(HandleInputBoxResultHandler),
					                            GameConfig.GetString("UICONFIRM"),m_trySellItem.CountOfStack.ToString(), INPUT_TYPE.OnlyNumber, 9);
				}
				else
				{
					foreach(int n in m_trySellItem.m_HoleData)
					{
						if(n > 1)
							{
								
								GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CANNOTSELLYOURBALL"),null);
								return;
							}
					}
					var sellPrice = Hero.MyHero.GetSellPrice(m_trySellItem);
					GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("CONFIRM_SELL_ITEM") , m_trySellItem.name, sellPrice), new GameUIMessageBox.MsgBoxResultHandler(HandleHandleMsgBoxResultHandlerhandler));
				}
				
				break;
			case EquipBtnType.Drop:
				// Items with BindFlag 1 cannot be dropped. The early return also skips the popup
				// reset at the end.
				if (m_trySellItem != null && m_trySellItem.BindFlag == 1)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_BONGEQUIPCANDROP"), null);
					return;
				}
				Hero.MyHero.ThrowItem(m_trySellItem);
				
				break;
			case EquipBtnType.GetAward:
				if(Hero.MyHero.HeroBackpack.IsFull())
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"), null);
				}
				else
				{
					// Picks up the award at UIAwardItemSlot.lastWatchIndex, redraws AwardSlot1 and
					// reports the item UID to GameUIItemAward.
					Hero.MyHero.PickupAwardItem(UIAwardItemSlot.lastWatchIndex);

					GameUIItemAward.Instance.AwardSlot1.GetComponent<UIAwardItemSlot>().UpdateItem();
					m_trySellItem.IsUpdated = true;
					Hero.MyHero.BoardCastEquipmentChanged();

					GameUIItemAward.Instance.GetAward(m_trySellItem.ItemUID);
				}
				
				break;
			case EquipBtnType.SendToChat:
				
				// Switches to the public zone menu or the main HUD first, then opens the chat box
				// with the item UID attached.
				if(PublicZoneController.Instance != null)
				{
					if(GameUIMainMenu.Instance)
					{
						GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
					}
				}
				else
				{
					if(GameUIHUD.Instance)
					{
						GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
					}
				}

				if (GameUIHUDChatBox.Instance)
				{
					GameUIHUDChatBox.Instance.DoMinAndMax();
					GameUIHUDChatBox.Instance.setEquipmentInfo(GameUIEquipProperty.deliItem.ItemUID);
				}
				
				break;
			case EquipBtnType.Auction:
				
				if(m_trySellItem != null && m_trySellItem.BindFlag == 1)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_CANNOTAUCTION"), null);
					return;
				}
				Hero.MyHero.ReplaceAuctionItem(m_trySellItem);
				// The auction amount defaults to the whole stack.
				Hero.MyHero.m_tryAuctionItemAmont = m_trySellItem.CountOfStack;
				UIAuctionSlot.ms_slot.UpdateItem();
				
				break;
			case EquipBtnType.UseItem:
				if (HelpFlowConfig.CurrentHelpFlowID == 2)
				{
					if (HelpFlowConfig.CurrentSequenceNumber == 3 || HelpFlowConfig.CurrentSequenceNumber == 5)
					{
						UnLock_Datas.Instance.ShowHelpFlow();
					}
				}

				// Level and role limits are checked locally. A role limit of ROLE_COMMON skips the
				// role test.
				if(Hero.MyHero.Level < m_trySellItem.baseItem.limitlevel)
				{
					GameUITextLog.Instance.PushTextShow(GameConfig.GetString("USEITEM_LEVELLIMIT"), GameUITextLog.SYSTEM_RED, 2f);
					return;
				}
				
				if(m_trySellItem.baseItem.limitrole != (int)RoleType.ROLE_COMMON && !Hero.MyHero.TestRoleLimit(m_trySellItem.baseItem.limitrole))
				{
					GameUITextLog.Instance.PushTextShow(GameConfig.GetString("WRONGGUY"), GameUITextLog.SYSTEM_RED, 2f);
					return;
				}
				Hero.MyHero.UseItem(m_trySellItem);
				
				
				break;

			case EquipBtnType.PutIntoWarehouse:
				{	
					if(Hero.MyHero.mHeroWarehouse.IsFull())
					{
						GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("WAREHOUSE_FULL"), null);
					}
					else
					{
						// Only an item found in the backpack by its UID is moved.
						InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByUID(m_trySellItem.ItemUID);
						
						if( item!=null )
						{
							
							// A stackable stack asks for a count. The callback only sends
							// MOVETO_WAREHOUSE for 1 up to the stack size: 5 of a stack of 5 is
							// sent, while 6 or non-numeric text sends nothing.
							if( m_trySellItem.CountOfStack > 1 && m_trySellItem.IsStackable())
							{
								GameUIMessageBox.DoInputBox( GameConfig.GetString("WAREHOUSE_INPUTCOUNT") , 
								                            (bYes, content) => {
									
									if(bYes){
										int count = 0;
										if( int.TryParse(content,out count) && count > 0)
										{
											if(count <= m_trySellItem.CountOfStack)
												Game.Instance.RequestItem( ITEM_OP_CODE.MOVETO_WAREHOUSE, m_trySellItem.ItemUID, count );
										}
									}
									
									return true;
									
								} ,
								GameConfig.GetString("UICONFIRM"),
								m_trySellItem.CountOfStack.ToString(),
								INPUT_TYPE.OnlyNumber);
							}
							else
							{
								Game.Instance.RequestItem( ITEM_OP_CODE.MOVETO_WAREHOUSE, m_trySellItem.ItemUID, 1 );
							}
						}
						
					}
				
					break;
				}
				
				
			case EquipBtnType.TakeOutFromWarehouse:
				
				if(Hero.MyHero.HeroBackpack.IsFull())
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"), null);
				}
				else
				{
					// The reverse of a deposit: the item must be in the warehouse and the backpack
					// must have room. The same count rule applies.
					InvGameItem item = Hero.MyHero.mHeroWarehouse.GetItemByUID(m_trySellItem.ItemUID);
					
					if( item != null )
					{
						if( m_trySellItem.CountOfStack > 1 && m_trySellItem.IsStackable() )
						{
							GameUIMessageBox.DoInputBox( GameConfig.GetString("WAREHOUSE_INPUTCOUNT") , 
							                            (bYes, content) => {
								if(bYes){
									int count = 0;
									if( int.TryParse(content,out count) && count > 0)
									{
										if(count <= m_trySellItem.CountOfStack)
											Game.Instance.RequestItem( ITEM_OP_CODE.MOVEFROM_WAREHOUSE, m_trySellItem.ItemUID, count );
									}
								}
								
								return true;
								
							} ,
							GameConfig.GetString("UICONFIRM"),
							m_trySellItem.CountOfStack.ToString(),
							INPUT_TYPE.OnlyNumber);
						}
						else
						{
							Game.Instance.RequestItem( ITEM_OP_CODE.MOVEFROM_WAREHOUSE, m_trySellItem.ItemUID, 1 );
						}
					}
				}
				break;
			case EquipBtnType.ItemSplit:
				
				if(Hero.MyHero.HeroBackpack.IsFull())
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"), null);
				}
				else
				{
					InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByUID(m_trySellItem.ItemUID);			
					
					// Splitting needs a stackable stack of at least 2. The count must be strictly
					// below the stack size, so a stack of 5 accepts 1 to 4 and both parts keep at
					// least one item.
					if( item != null && m_trySellItem.CountOfStack > 1 && m_trySellItem.IsStackable() )
					{
						GameUIMessageBox.DoInputBox( GameConfig.GetString("INPUT_ITEM_SPLIT") , 
						                            (bYes, content) => {
							if(bYes){
								int count = 0;
								
								if( int.TryParse(content,out count) && count > 0 && count < m_trySellItem.CountOfStack )
								{
									Game.Instance.RequestItem( ITEM_OP_CODE.ITEM_SPLIT, m_trySellItem.ItemUID, count );
									
								}
							}
							
							return true;
							
						} ,
						GameConfig.GetString("UICONFIRM"),
						"1",
						INPUT_TYPE.OnlyNumber);				
					}
				}
				break;
			case EquipBtnType.ItemMerge:
				// Merge takes no count and only needs the item to be in the backpack.
				InvGameItem itemMerge = Hero.MyHero.HeroBackpack.GetItemByUID(m_trySellItem.ItemUID);			
				
				if( itemMerge != null  )
				{
					Game.Instance.RequestItem( ITEM_OP_CODE.ITEM_MERGE, m_trySellItem.ItemUID );
				}
				break;
			default:
				break;
			}
		}
		
		GameUIEquipProperty.Instance.showitem(null, true, false, GameUIEquipProperty.E_WHERE.E_NONE);
		return ;
	}
	
	
	
	/// <summary>
	/// Parses the sell count and caps it at the stack size, so 99 typed for a stack of 20 sells 20.
	/// It then confirms with a total of unit price times count. Non-numeric input shows
	/// AU_ERR_PRICE instead.
	/// </summary>
	bool HandleInputBoxResultHandler(bool bYes, string content)
	{
		if(bYes)
		{
			if(int.TryParse(content, out m_nCount))
			{
				if(m_nCount > m_trySellItem.CountOfStack) m_nCount = m_trySellItem.CountOfStack;
				GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("CONFIRM_SELL_ITEM_COUNT") , m_trySellItem.name, m_nCount, Hero.MyHero.GetSellPrice(m_trySellItem) * m_nCount), new GameUIMessageBox.MsgBoxResultHandler(HandleHandleMsgBoxResultHandlerCount));
			}
			else
			{
				GameUIMessageBox.DoMessageOKBox( GameConfig.GetString("AU_ERR_PRICE"),null );

			}
		}
		
		return true;
	}
	
	bool HandleHandleMsgBoxResultHandlerCount(bool bYes)
	{
		if(bYes)
		{
			// Sells the count from the input step, then redraws the preview dummy with the hero's
			// role, sex and dressing models.
			Hero.MyHero.SellItem(m_trySellItem, m_nCount);
			GameUIEquipment.Instance.m_ChtDummy.SetRoleData(Hero.MyHero.RoleType,Hero.MyHero.Sex, Hero.MyHero.DressingModels);
		}
		
		return true;
	}
	
	bool HandleHandleMsgBoxResultHandlerhandler(bool bYes)
	{
		if(bYes)
		{
			Hero.MyHero.SellItem(m_trySellItem, 1);
		}
		
		return true;
	}

	/// <summary>
	/// Yes equips the item. No leaves it in the backpack.
	/// </summary>
	bool BONGQUEST(bool b)
	{
		if(b)
		{
			
			EquipOrChange();
		}
		else
		{
			
		}
		return false;
	}

	//用来判断是需要替换 还是穿戴
	private static void EquipOrChange()
	{
		//若是需要穿戴
		if(Hero.MyHero.myRoleData.Equipments[(int)m_tryMoveItem.baseItem.slot -1] == null)
		{
			Hero.MyHero.HeroBackpack.PickupBackpackItemByUID(m_tryMoveItem.ItemUID);
			//同步IBoardCast数据
			Hero.MyHero.BoardCastItemChanged();
			//装备
			equipment.Replace(m_tryMoveItem.baseItem.slot, m_tryMoveItem);
		}
		//若是替换
		else
		{
			// Swap: the backpack item goes into the slot, and the item that Replace returns goes
			// back into the backpack.
			InvGameItem pickItem = Hero.MyHero.HeroBackpack.PickupBackpackItemByUID(m_tryMoveItem.ItemUID);
			InvGameItem returnItem = equipment.Replace(m_tryMoveItem.baseItem.slot, pickItem);
			Hero.MyHero.PickupDropItem(returnItem, true);
			Hero.MyHero.BoardCastItemChanged();
		}
		
	}
	/// <summary>
	/// EquipOrChange uses the static equipment, which only the Equip click path assigns.
	/// </summary>
	public static void ReplaceEquip(InvGameItem item, EQUIP_PART Slot)
	{
		m_tryMoveItem = item;
		EquipOrChange();
	}
}
