/*
 * Shows an item's detail tooltip and builds its action buttons. With a gear item it can also show
 * a second panel comparing it with what is equipped in the same slot. showitem picks the context
 * by checking the auction, warehouse, award and bag views in that order. It fills the panels and
 * the button list through UIEquipProPanelKeyControl, then hands the chosen layout to show_check.
 * The last item and its options are kept, so a server detail event for that item redraws it the
 * same way.
 */
using UnityEngine;
/// <summary>
/// 装备脱下和左右键盘脱下
/// </summary>
public class GameUIEquipProperty : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null before Awake and after
	/// destruction.
	/// </summary>
	private static GameUIEquipProperty mInstance = null;
	public static GameUIEquipProperty Instance
	{
		get
		{
			return mInstance;
		}
	}
	
	public GameObject AllData_one;      								//左边窗口
	public GameObject AllData_two;										//右边窗口
	public GameObject Tween1;											//左边窗口动效
	public GameObject Tween2;											//右边窗口动效
	public GameObject ReturnScreen;										//整个背景界面
	
	private InvGameItem equipment;
	/// <summary>
	/// Static, so the item last passed to showitem is shared by all instances; OnMPEventHandler
	/// matches incoming UIDs against it.
	/// </summary>
	public static InvGameItem deliItem;
	/// <summary>
	/// These three hold the last showitem options so an event-driven redraw rebuilds the same
	/// buttons.
	/// </summary>
	private bool mLastNeedShowButtons = true;
	private bool mLastSendEquipmentButton = false;
	private E_WHERE mLastWhere = E_WHERE.E_NONE;
	//点击一个按钮显示一个tips
	//左边
	public GameObject panel1;
	//右边
	public GameObject panel2;
	public UILabel Fix_one;   //修種费用  左拖
	public UILabel Fix_two;   //修種费用
	
	/// <summary>
	/// Written by showitem and passed to show_check to choose the layout.
	/// </summary>
	[HideInInspector]
	public SHOWITEMTYPE show = SHOWITEMTYPE.zero;	//显示tips类型
	
	public enum E_WHERE
	{
		E_NONE,
		E_WAREHOUSE,
	}
	
	public enum SHOWITEMTYPE
	{
		zero,
		onetip,
		twotip,
	}
	
	void Awake()
	{
		mInstance = this;
	}
	
	/// <summary>
	/// showitem(null) takes the zero path, so both panels and the background start hidden.
	/// </summary>
	void Start()
	{
		GameUIEquipProperty.Instance.showitem(null, true, false, GameUIEquipProperty.E_WHERE.E_NONE);
		
		MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
	}
	
	void OnDestroy()
	{
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
		mInstance = null;
	}
	
	/// <summary>
	/// ITEM_DETAIL redraws only when either panel is visible and the event UID equals deliItem's.
	/// AUCTIONITEM_DETAIL needs the left panel visible and an InvAuctionItem whose auctionID equals
	/// Params[0] parsed as a long. That redraw shows no buttons.
	/// </summary>
	void OnMPEventHandler(MPEventArgs args)
	{
		switch (args.Type)
		{
			case MPETypes.ITEM_DETAIL:
				if (AllData_one.activeSelf && deliItem != null && deliItem.ItemUID == args.UID)
				{
					showitem(deliItem, mLastNeedShowButtons, mLastSendEquipmentButton, mLastWhere);
				}
				else if (AllData_two.activeSelf && deliItem != null && deliItem.ItemUID == args.UID)
				{
					showitem(deliItem, mLastNeedShowButtons, mLastSendEquipmentButton, mLastWhere);
				}
				break;
			case MPETypes.AUCTIONITEM_DETAIL:
				if (AllData_one.activeSelf && deliItem != null && deliItem.GetType() == typeof(InvAuctionItem))
				{
					long id = 0;
					if (long.TryParse(args.Params[0].ToString(), out id)
						&& id == (deliItem as InvAuctionItem).auctionID)
					{
						showitem(deliItem, false, false, E_WHERE.E_NONE);
					}
				}
				break;
		}
	}
	
	public void showitem(InvGameItem item, bool bNeedShowButtons = true, bool bSendEquipmentButton = false, E_WHERE eWhere = E_WHERE.E_NONE)
	{
		// Runs before every Add below, including on the null path.
		UIEquipProPanelKeyControl.Instance.initialize();
		if (item != null)
		{
			// Only the first open view in the order auction, warehouse, award applies, and each
			// returns early. So the send-to-chat button can only be added on the bag path.
			bool bAuctionOpen = GameUIAuction.Instance != null
								&& GameUIAuction.Instance.m_rootUI.activeSelf;
			bool bWarehouseOpen = GameUIWarehouse.Instance != null
								&& GameUIWarehouse.Instance.m_uiRoot.activeSelf;

			deliItem = item;
			mLastNeedShowButtons = bNeedShowButtons;
			mLastSendEquipmentButton = bSendEquipmentButton;
			mLastWhere = eWhere;
			//左边窗
			AllData_one.GetComponent<UIEquipProperty>().ShowItemDetails(item, false);
			//临时存储，为了右拖时提示
			EQUIP_PART part = item.baseItem.slot;
			EItemType type = (EItemType)item.baseItem.type;

			if (bNeedShowButtons)
			{
				UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("UIRETURN"), UIUnEquip.EquipBtnType.None);
			}
			
			if (bAuctionOpen)
			{
				// In the auction view, items with type above 14 get a single panel with no
				// comparison.
				if ((int)type > 14)
				{
					show = SHOWITEMTYPE.onetip;
				}
				else if (part != EQUIP_PART.EPART_NONE)
				{
					//如果该物品有装备位置
					equipment = Hero.MyHero.myRoleData.Equipments[(int)(part-1)];
					if (equipment == null)
					{
						show = SHOWITEMTYPE.onetip;
					}
					else
					{
						//如果己有装备在，点一次显示两个tips
						show = SHOWITEMTYPE.twotip;
						//右边窗
						AllData_two.GetComponent<UIEquipProperty>().ShowItemDetails(equipment, false);
					}
				}
				//添加按钮
				if (bNeedShowButtons && deliItem.GetItemType() != 111 && deliItem.GetItemType() != 110 && deliItem.GetItemType() != 112)
				{
					UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_AUCTIONSELL"), UIUnEquip.EquipBtnType.Auction);
				}
				show_check(show, item, equipment);
				return;
			}
			else if (bWarehouseOpen)
			{
				show = SHOWITEMTYPE.onetip;
				// eWhere decides the button: E_WAREHOUSE offers take-out, anything else offers
				// put-into.
				if (eWhere == E_WHERE.E_WAREHOUSE)
				{
					UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_TAKEOUT"), UIUnEquip.EquipBtnType.TakeOutFromWarehouse);
				}
				else
				{
					UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_PUTINTO"), UIUnEquip.EquipBtnType.PutIntoWarehouse);
				}
				show_check(show, item, null);
				return;
			}
			else if (GameUIItemAward.Instance.isshow)		//Award
			{
				show = SHOWITEMTYPE.onetip;
				if (bNeedShowButtons)
				{
					// UnEquiped is read as last set, for example by the bag path below. Value 2
					// adds sell in a public zone and drop otherwise; any other value adds the
					// award button.
					if (UIUnEquip.UnEquiped == 2)
					{
						if (PublicZoneController.Instance != null)
						{
							//添加按钮
							UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_SELL"), UIUnEquip.EquipBtnType.Sale);
						}
						else
						{
							//添加按钮
							UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_DROP"), UIUnEquip.EquipBtnType.Drop);
						}
					}
					else
					{
						//添加按钮
						UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_ADDTOSTORAGE"), UIUnEquip.EquipBtnType.GetAward);
					}
				}
				show_check(show, item, null);
				return;
			}
			else        //bag
			{
				// Example: the item sits in its slot and is the one equipped there, so this gives
				// 1 and no sell or drop button is added.
				UIUnEquip.UnEquiped = part != EQUIP_PART.EPART_NONE && Hero.MyHero.myRoleData.Equipments[(int)(part-1)] == item ? 1 : 2; //1 unequip 2 equip, as the buttons below act
				if (bNeedShowButtons)
				{
					if (PublicZoneController.Instance != null)
					{
						//添加按钮
						if (UIUnEquip.UnEquiped != 1)
						{
							UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_SELL"), UIUnEquip.EquipBtnType.Sale);
						}
					}
					else
					{
	                    //添加按钮
						if (UIUnEquip.UnEquiped != 1)
						{
							UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_DROP"), UIUnEquip.EquipBtnType.Drop);
						}
					}
				}

				// Items with no slot show one panel. Those with type above 99 get item buttons;
				// all others get an Equip button.
				if (part == EQUIP_PART.EPART_NONE)
				{
					show = SHOWITEMTYPE.onetip;
					if (bNeedShowButtons)
					{
                         if ((int)type > 99)
                         {
							//道具按钮
							if (type == EItemType.EIT_DRUG)
							{
								UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_QUICK2"), UIUnEquip.EquipBtnType.Quick2);
								UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_QUICK1"), UIUnEquip.EquipBtnType.Quick1);
							}
							// actionID above 0 adds a use button. For drugs this happens only
							// outside a public zone.
							if (deliItem.baseItem.actionID > 0)
							{
								if (type != EItemType.EIT_DRUG)
								{
									//不是药水，是道具
									UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_USEDRUG"), UIUnEquip.EquipBtnType.UseItem);
								}
								else if (type == EItemType.EIT_DRUG && PublicZoneController.Instance == null)
								{
									UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_USEDRUG"), UIUnEquip.EquipBtnType.UseItem );
								}
							}
							if (deliItem.IsStackable())
							{
								UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_ITEM_SPLIT"), UIUnEquip.EquipBtnType.ItemSplit );
								UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_ITEM_MERGE"), UIUnEquip.EquipBtnType.ItemMerge );
							}    
                         }
                         else
                         {
						UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_EQUIP"), UIUnEquip.EquipBtnType.Equip);
                         }

                    }
				}
				else
				{
					if (bNeedShowButtons)
					{
						// The item is compared with what is equipped in its slot. The same item
						// gets the unequip label, an empty slot gets equip, and another item gets
						// change plus the right panel. All three use EquipBtnType.Equip.
						equipment = Hero.MyHero.myRoleData.Equipments[(int)(part-1)];
						if (equipment == item)
						{
							show = SHOWITEMTYPE.onetip;
							//添加按钮
							UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_UNEQUIP"), UIUnEquip.EquipBtnType.Equip);
						}
						else if (equipment == null)
						{
							show = SHOWITEMTYPE.onetip;
							//添加按钮
							UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_EQUIP"), UIUnEquip.EquipBtnType.Equip);
						}
						else
						{
							show = SHOWITEMTYPE.twotip;
							//修改按钮的内容
							UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("LBL_CHANGE"), UIUnEquip.EquipBtnType.Equip);
							AllData_two.GetComponent<UIEquipProperty>().ShowItemDetails(equipment, false);
						}
					}
					else
					{
						// Without buttons, a slot item is shown alone, with no comparison.
						show = SHOWITEMTYPE.onetip;
					}
				}

			}

			if (bSendEquipmentButton)
			{
				UIEquipProPanelKeyControl.Instance.Add(GameConfig.GetString("EQUIP_TO_CHAT"), UIUnEquip.EquipBtnType.SendToChat);
			}
		}
		else
		{
			show = SHOWITEMTYPE.zero;
		}
		// A null item reaches here with show set to zero, which hides everything.
		show_check(show, item, equipment);
		item = null;
	}
			
	/// <summary>
	/// Lays out the panels from show: zero and unknown values hide all three objects. onetip
	/// centres the left panel at x 0 and shows the background. twotip moves the item panel to x 160
	/// and the equipped one to x -220. All positions use z -170.
	/// </summary>
	void show_check(SHOWITEMTYPE show, InvGameItem item1, InvGameItem item2)
	{
		switch (show)
		{
			case SHOWITEMTYPE.zero:
				// The cost labels are cleared only in the zero case; the other cases leave their
				// text as is.
				Fix_one.text = string.Empty;
				Fix_two.text = string.Empty;
				if (AllData_one != null) AllData_one.SetActive(false);
				if (AllData_two != null) AllData_two.SetActive(false);
				//全屏
				if (ReturnScreen != null) ReturnScreen.SetActive(false);
				break;
			case SHOWITEMTYPE.onetip:
				if (AllData_one != null)
				{
					AllData_one.SetActive(true);
					AllData_one.transform.localPosition = new Vector3(0.0f, 0, -170.0f);
				}
				if (AllData_two != null) AllData_two.SetActive(false);
				//全屏
				if (ReturnScreen != null) ReturnScreen.SetActive(true);
				break;
			case SHOWITEMTYPE.twotip:
				if (AllData_one != null)
				{
					AllData_one.SetActive(true);
					AllData_one.transform.localPosition = new Vector3(160.0f, 0, -170.0f);
				}
                if (AllData_two != null)
                {
					AllData_two.SetActive(true);
					AllData_two.transform.localPosition = new Vector3(-220.0f, 0, -170.0f);
                }
				//全屏
				if (ReturnScreen != null) ReturnScreen.SetActive(true);
				break;
			default:
				if (AllData_one != null) AllData_one.SetActive(false);
				if (AllData_two != null) AllData_two.SetActive(false);
				//全屏
				if (ReturnScreen != null) ReturnScreen.SetActive(false);
				break;
		}

		// Runs after every layout case. Tween2 receives item2 even when only one panel is shown.
		if (Tween1 != null) Tween1.GetComponent<UIDetailDisableTween>().DisableTween(item1);
		if (Tween2 != null) Tween2.GetComponent<UIDetailDisableTween>().DisableTween(item2);
	}
}
