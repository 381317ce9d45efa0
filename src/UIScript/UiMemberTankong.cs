/*
 * Button for a VIP entry that either manages the subscription or claims its gift, depending on
 * mType. SetDisable sets the label and colour from the entry's state and sets isDisable, which
 * OnClick checks before doing anything.
 */
using UnityEngine;

public class ButtonOpenMemberEvent : MonoBehaviour {

	public MEMBER_TYPE mType;
	public MemberItem item;
	public UISprite btn_icon;
	public UILabel btn_text;
	/// <summary>
	/// False when item or its data is missing, so a missing entry is treated as open.
	/// </summary>
	public bool isNotOpen{
		get
		{
			return item != null && item.data!=null && !item.data.m_bOpen;
		}
	}

	public bool m_bNxt
	{
		get
		{
			return item != null && item.data!=null && item.data.m_bAutoBuy;
		}
		// Setting the flag also redraws the item from its data; nothing is written when item or
		// data is null.
		set
		{
			if(item != null && item.data!=null)
			{
				item.data.m_bAutoBuy =value;
				item.refreshData(item.data);
			}
		}
	}
	
	void OnClick()
	{
		if(isDisable)return;
		if(mType == MEMBER_TYPE.MEMBER_SYSTEM)
		{
			if(isNotOpen)
			{
				GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("JPVIP_COST_PRICE"),JPVIPConfig.m_Datas[item.data.m_nIdx].money) , SureBuy, false);
			}
			else
			{
				if(m_bNxt)
				{
					GameUIMessageBox.DoMessageBox( GameConfig.GetString("JPVIP_CANCEL_NEXT_VIP") , CancelBuy, false);
				}
			}
		}
		else if(mType == MEMBER_TYPE.MEMBER_GOFT)
		{
			// A gift is claimed only when the entry is open and the gift has not been taken. The
			// backpack must also have at least item.number empty cells.
			if(item.data.m_bOpen && !item.data.m_bGift)
			{
				if(Hero.MyHero.HeroBackpack.GridEmptyNum() < item.number )
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TITLE_PACKFULL"),null);
					return ;
				}

				JPVIPNetMsg.Instance.RequestJPVIP( JPVIP_OP_CODE.TAKE_GIFT ,item.data.m_nIdx);
			}


		}

	}

	bool SureBuy(bool isBy)
	{
		if(isBy)
		{
		}
		
		return true;
	}

	/// <summary>
	/// Auto-buy is cleared locally before any server reply, and then SetDisable greys the button
	/// because m_bNxt is now false. Returns true in all cases.
	/// </summary>
	bool CancelBuy(bool isBy)
	{
		if(isBy)
		{
			JPVIPNetMsg.Instance.RequestJPVIP(JPVIP_OP_CODE.CANCEL_AUTO ,item.data.m_nIdx);

			item.data.m_bAutoBuy =false;
			item.refreshData(item.data);
			
			SetDisable();
		}
		
		return true;
	}

	private bool isDisable =false;
	public void SetDisable()
	{
		Color disableColor = UnityEngine.Color.grey;
		Color enableColor = UnityEngine.Color.white;

		if(mType == MEMBER_TYPE.MEMBER_SYSTEM)
		{
			if(isNotOpen)
			{
				btn_text.text = GameConfig.GetString("JPVIP_OPEN_VIP");
				SetColor(enableColor);
				isDisable =false;
			}
			else
			{
				btn_text.text =  GameConfig.GetString("JPVIP_CANCEL_NEXTMONTH");
				
				if(!m_bNxt )
				{
					SetColor(disableColor);
					isDisable =true;
				}
			}

		}else
		{
			// For gifts, a taken gift greys the button and sets isDisable. A closed entry is
			// greyed without changing isDisable, and OnClick still ignores it because it requires
			// m_bOpen.
			if(item.data.m_bOpen)
			{
				Color bColor = item.data.m_bGift?disableColor:enableColor;
				string name = item.data.m_bGift?"DayRewardHave":"DayRewardNo";

				isDisable = bColor == disableColor;
				SetColor(bColor);
				btn_text.text = GameConfig.GetString(name);
				
			}
			else
			{
				SetColor(disableColor);
				btn_text.text = GameConfig.GetString("DayRewardNo");
			}
		}
	}

	void SetColor(Color c)
	{
		btn_icon.color = c;
		btn_text.color = c;
	}
}
