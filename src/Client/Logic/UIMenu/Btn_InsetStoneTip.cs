/*
 * Action buttons of the gem workshop that can be greyed out and blocked. SetDisable tints the
 * sprites and label and sets m_bDisable, which makes OnClick ignore clicks. Btn_Status runs the
 * action for BtnType on the pair stored in UIInsetStonePanel, kItem_equip and kItem_isnotequip,
 * mostly by opening a confirm box whose callback lives on that panel. Stone combine sends its
 * request here through tempport, after checking bag space, price and a binding warning, and then
 * disables the button until something re-enables it.
 */
using UnityEngine;
using System.Collections;using System;

public class Btn_InsetStoneTip : MonoBehaviour {
	public enum Btn_InsetStone_type
	{
		insetStone,
		hitHole,
		stoneCombine,
		stonepickup,
		diamondupgrade
	}
#region Member Variables
	public UISprite m_background;
	public UISprite m_lines;
	public UILabel m_lblText;
	public Color disableColor = new Color(0.218f, 0.218f, 0.218f, 1.0f);
	/// <summary>
	/// Set by SetDisable; while true, OnClick returns before any action.
	/// </summary>
	private bool m_bDisable;
    private Color m_oldColor;
    private Color m_oldColor2;
    private Color m_oldTextColor;
	public Btn_InsetStone_type BtnType;	
#endregion
	void Awake()
	{
        if (m_background)
        {
            m_oldColor = m_background.color;
        }
		if(m_lblText)
		{
			m_oldTextColor = m_lblText.color;
		}
		if(m_lines != null)
		{
			m_oldColor2 = m_lines.color;
		}
		
		// Buttons start enabled here; Btn_insetAddToIcon calls SetDisable(false) once its slots
		// are filled.
		m_bDisable = false;
	}
	void OnClick()//处理按钮点击
	{
		if (m_bDisable)
        {
            return;
        }
		Btn_Status(BtnType);
	}
    public void SetDisable(bool bValue)
    {
        if (m_background)
        {
            m_background.color = bValue ? disableColor : m_oldColor;
        }
		if(m_lblText)
		{
			m_lblText.color = bValue ? disableColor : m_oldTextColor;
		}
		if(m_lines != null)
		{
			m_lines.color = bValue ? disableColor : m_oldColor2;
		}
		m_bDisable = bValue;
	}
	
	public void Btn_Status(Btn_InsetStone_type type)//获取当前按下的按钮
	{
		switch(type)
		{
		case Btn_InsetStone_type.insetStone:			
			string hehe2 = string.Format(GameConfig.GetString("LBL_CHECKADDSTONETOEQUIP"), UIInsetStonePanel.Instance.kItem_isnotequip.nameHtml + "[-]", UIInsetStonePanel.Instance.kItem_equip.nameHtml + "[-]");
			// Example: equipment with BindFlag 0 and a gem with BindFlag 1 appends the bind notice
			// to the prompt.
			if(UIInsetStonePanel.Instance.kItem_equip.BindFlag == 0 && UIInsetStonePanel.Instance.kItem_isnotequip.BindFlag == 1)
			{
				hehe2 += GameConfig.GetString("GEM_INSERT_BIND_NOTICE");
			}
			// The final step runs in UIInsetStonePanel.checkstoneinsettoequip, which is passed as
			// the box callback.
			GameUIMessageBox.DoMessageBox(hehe2, UIInsetStonePanel.Instance.checkstoneinsettoequip,false);
			break;
		case Btn_InsetStone_type.hitHole:
			UIInsetStonePanel.Instance.HitHoleTip.SetActive(true);
			HitHoleTipShow.Instance.SetIcon1();
			HitHoleTipShow.Instance.SetIcon2();
			HitHoleTipShow.Instance.SetData();
			break;
		case Btn_InsetStone_type.stoneCombine:
			if(InsetStoneCalCulate.CheckDispartBtn2())
			{
				if(UIStoneCombineLeftshow.Instance.iscoins)
				{
					if(UIStoneCombineLeftshow.Instance.enoughtprice)
					{
						InvGameItem kitem = UIInsetStonePanel.Instance.kItem_equip;
						// When the stored item's BindFlag is 0 and GetBingItemCountByBaseItemUID
						// with false returns below 3, the bind warning box is shown and
						// HandConfirm decides. Otherwise the request goes straight out.
						if(kitem.BindFlag == 0 && Hero.MyHero.GetBingItemCountByBaseItemUID(kitem.baseItem.uid, false) < 3)
						{
							GameUIMessageBox.DoMessageBox(GameConfig.GetString("LBL_STONECOMBINEBING"), HandConfirm,false);
						}
						else
						{
							tempport();
						}
					}
					else
					{
						GameUIMessageBox.Instance.DoNotEnoughMoneyBox();
					}
				}
				else
				{
					// Same flow as the coin branch; only the shortfall box differs.
					if(UIStoneCombineLeftshow.Instance.enoughtprice)
					{
						InvGameItem kitem = UIInsetStonePanel.Instance.kItem_equip;
						if(kitem.BindFlag == 0 && Hero.MyHero.GetBingItemCountByBaseItemUID(kitem.baseItem.uid, false) < 3)
						{
							GameUIMessageBox.DoMessageBox(GameConfig.GetString("LBL_STONECOMBINEBING"), HandConfirm,false);
						}
						else
						{
							tempport();
						}
					}
					else
					{
						GameUIMessageBox.Instance.DoNotEnoughVipGold();
					}
				}
			}
			else
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"), null);
			}
			break;
		case Btn_InsetStone_type.stonepickup:
			if(InsetStoneCalCulate.CheckDispartBtn2())
			{
				UIInsetStonePanel.Instance.PickupTip.SetActive(true);
				// Opening the pickup tip preselects slot one, matching a click on the first
				// Btn_Pickupcontrol.
				PickUpTipControl.Instance.stoneSet(UIInsetStonePanel.Instance.kItem_equip);
				PickUpTipControl.Instance.stone1_check.enabled = true;
				PickUpTipControl.Instance.stoneNum = 1;
			}
			else
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"), null);
			}
			break;
		case Btn_InsetStone_type.diamondupgrade:
			bool hasstone = false;
			// First pass: the upgrade needs a hole whose stored ID equals the selected gem's base
			// item uid.
			for(int i = 0; i < UIInsetStonePanel.Instance.kItem_equip.m_HoleData.Length; i++)
			{
				if(UIInsetStonePanel.Instance.kItem_equip.m_HoleData[i] > 0 && UIInsetStonePanel.Instance.kItem_equip.m_HoleData[i] == UIInsetStonePanel.Instance.kItem_isnotequip.baseItem.uid)
				{
					hasstone = true;
				}		
			}
			if(!hasstone)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_INSETDIAMOND"), null);
				UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.diamondUpgrade);
				return;
			}


			int instoneStoneCount = 0;
			bool yes = false;
			for(int i = 0; i < UIInsetStonePanel.Instance.kItem_equip.m_HoleData.Length; i++)
			{
				if(UIInsetStonePanel.Instance.kItem_equip.m_HoleData[i] > 0 && UIInsetStonePanel.Instance.kItem_equip.m_HoleData[i] == UIInsetStonePanel.Instance.kItem_isnotequip.baseItem.uid)
				{
					// Counts backpack copies of that socketed gem; fewer than 2 stops the upgrade.
					// Example: one spare copy gives 1, so the not-enough box appears.
					instoneStoneCount = Hero.MyHero.HeroBackpack.GetItemAmount(UIInsetStonePanel.Instance.kItem_equip.m_HoleData[i]);
					yes = true;
					break;
				}
			}
			if(instoneStoneCount < 2 && yes)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_NOTENOUGHDIAMOND"), null);
				return;
			}
			int pricetemp;
			// A true return means the cost is in gold; otherwise it is in VIP gold. Example: a
			// price of 300 against 250 gold shows the money box and reselects the tab.
			if(InsetStoneCalCulate.GetStoneCombinePrice(UIInsetStonePanel.Instance.kItem_isnotequip, out pricetemp))
			{
				if(pricetemp > Hero.MyHero.Gold)
				{
					GameUIMessageBox.Instance.DoNotEnoughMoneyBox();
					UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.diamondUpgrade);
					return;
				}
			}
			else
			{
				if(pricetemp > Hero.MyHero.VipGold)
				{
					GameUIMessageBox.Instance.DoNotEnoughVipGold();
					UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.diamondUpgrade);
					return;
				}
			}

			string hehe = string.Format(GameConfig.GetString("LBL_EQUIPDIAMONDUPGRADE"), UIInsetStonePanel.Instance.kItem_equip.nameHtml + "[-]",  UIInsetStonePanel.Instance.kItem_isnotequip.nameHtml + "[-]");
			// The price is fetched again only to pick the currency label for the prompt.
			if(InsetStoneCalCulate.GetStoneCombinePrice(UIInsetStonePanel.Instance.kItem_isnotequip, out pricetemp))
			{
				hehe += "\n" + GameConfig.GetString("LBL_DIAMONDUPGRADECOST") + string.Format(GameConfig.GetString("AU_GOLD"), pricetemp);
			}
			else
			{
				hehe += "\n" +  GameConfig.GetString("LBL_DIAMONDUPGRADECOST")+ string.Format(GameConfig.GetString("AU_VIPGOLD"), pricetemp);
			}
			// The upgrade itself is left to checkdiamondupgradetoequip, which the confirm box
			// runs.
			GameUIMessageBox.DoMessageBox(hehe, UIInsetStonePanel.Instance.checkdiamondupgradetoequip,false);	
			break;
		}
	}
	
	/// <summary>
	/// Confirm-box callback for the bind warning: yes sends the combine, and it returns true either
	/// way.
	/// </summary>
	private bool HandConfirm(bool bYes)
	{
		if(bYes)
		{
			tempport();
		}
		return true;
	}
	/// <summary>
	/// Sends forge request 16 with the equipment's base item uid and bind flag, reopens the combine
	/// tab, then disables this button so it cannot send again until something re-enables it.
	/// </summary>
	private void tempport()
	{
		Game.Instance.RequestForge(16, UIInsetStonePanel.Instance.kItem_equip.baseItem.uid, 0, 0, UIInsetStonePanel.Instance.kItem_equip.BindFlag);
		UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.stoneCombine);
		SetDisable(true);
	}
}
