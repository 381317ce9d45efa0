/*
 * A per-row unlock bar. A row counts as locked when the warehouse reports its first slot (row
 * times 4) locked. Only the row whose page*6+row equals SizeOfBackpack gets an enabled button. A
 * click shows the price from unlock table entry SizeOfBackpack+1. A yes answer checks funds,
 * subscribes to multiplayer events and requests a page. The UNLOCK_WAREHOUSEPAGE_OK reply with UID
 * 1 increments SizeOfBackpack and broadcasts the change, so subscribed rows recheck.
 */
using UnityEngine;

public class UIWarehouseUnlockSlot : MonoBehaviour {
	public int indexOfBagLine;
	public UIButtonEvent m_button;
	public UISprite m_background;
	
	void Start ()
	{
		m_button.onClickHandler += new UIButtonEvent.OnClickHandler(OnEventClick);
		CheckLock();
	}
	
	void OnEventClick()
	{		
		if(Hero.MyHero.mHeroWarehouse.IsLock(Hero.MyHero.CurIndexOfBagForWarehouse, indexOfBagLine * 4))
		{
			int nIndex = Hero.MyHero.mHeroWarehouse.SizeOfBackpack + 1;
			UnlockwarehouseBase univ = null;
			if(!GameConfig.Instance.m_UnlockwarehouseDB.DicMap.TryGetValue(nIndex, out univ))
			{
				return;
			}
			
			string strPrice = string.Empty;
			if(univ.nGold > 0)
			{
				strPrice = univ.nGold.ToString() + GameConfig.GetString("LBL_MONEY");
			}
			if(univ.nVipGold > 0)
			{
				// When both prices are set, the diamond text replaces the gold text, while
				// HandleUnlockBag checks both amounts.
				strPrice = univ.nVipGold.ToString() + GameConfig.GetString("LBL_DIAMOND");
			}
				
			GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("PAY_UNLOCK_WAREHOUSE"), strPrice), 
				  new GameUIMessageBox.MsgBoxResultHandler(HandleUnlockBag), false);
		}
	}
	
	void OnEnable ()
	{
		CheckLock();
		Hero.MyHero.onHeroWarehouseChanged += CheckLock;
	}
	
	void OnDisable ()
	{
		Hero.MyHero.onHeroWarehouseChanged -= CheckLock;
	}
	
	public void CheckLock()
	{
		// Example: page 1, row 2 gives 8, so the button is enabled only when SizeOfBackpack is 8.
		int slot = Hero.MyHero.CurIndexOfBagForWarehouse * 6 + indexOfBagLine;
		bool bLock = Hero.MyHero.mHeroWarehouse.IsLock(Hero.MyHero.CurIndexOfBagForWarehouse, indexOfBagLine * 4);
		m_button.gameObject.SetActive(bLock);
		if(bLock)
		{
			int nSize = Hero.MyHero.mHeroWarehouse.SizeOfBackpack;
			if(nSize != slot)
			{
				m_button.SetDisable(true);
				m_background.enabled = true;	
			}
			else
			{
				m_button.SetDisable(false);
				m_background.enabled = false;	
			}
		}
	}
	
	public bool HandleUnlockBag( bool bYes )
	{
		if ( !bYes )
        {
            return true;
        }
		
		int nIndex = Hero.MyHero.mHeroWarehouse.SizeOfBackpack + 1;		
		// Rechecked on confirmation because SizeOfBackpack can change while the message box is
		// open.
		if(Hero.MyHero.mHeroWarehouse.SizeOfBackpack != Hero.MyHero.CurIndexOfBagForWarehouse * 6 + indexOfBagLine)
		{
			return true;
		}
				
		UnlockwarehouseBase univ = null;
		if(!GameConfig.Instance.m_UnlockwarehouseDB.DicMap.TryGetValue(nIndex, out univ))
		{
			return true;
		}
		
		if ( Hero.MyHero.Gold < univ.nGold )
        {
			GameUIMessageBox.Instance.DoNotEnoughMoneyBox( univ.nGold - Hero.MyHero.Gold );
            return true;
        }
		if( Hero.MyHero.VipGold < univ.nVipGold )
		{
            GameUIMessageBox.Instance.DoNotEnoughVipGold();
            return true;
        }
		
		// The handler removes itself on the OK event, so each confirmed request adds one
		// subscription that lasts until that reply.
		MultiplayManager.Instance.onMPEvent += HandleMultiplayManagerInstanceonMPEvent;
       	Game.Instance.RequestAddWarehousepage();
		GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
		return true;
	}

	void HandleMultiplayManagerInstanceonMPEvent (MPEventArgs args)
	{
		if(args.Type == MPETypes.UNLOCK_WAREHOUSEPAGE_OK)
		{
			MultiplayManager.Instance.onMPEvent -= HandleMultiplayManagerInstanceonMPEvent;
			GameUIMessageBox.HideWaitingBox();
						
			if(args.UID == 1)
			{
				Hero.MyHero.mHeroWarehouse.SizeOfBackpack ++;
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("PAY_UNLOCK_WAREHOUSE_OK"), null);
				Hero.MyHero.BoardCastWarehouseChanged();
			}
			else
			{
				GameUIMessageBox.DoMessageOKBox("You failed !", null);
			}
		}
	}
}
