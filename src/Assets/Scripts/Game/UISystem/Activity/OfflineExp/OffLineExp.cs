/*
 * Shows the daily offline-experience panel and sends claim requests for three reward tiers. Each
 * component instance picks one role through btnControl and, in Start, stores its label or button
 * in a static field, so all instances share one set of widgets and one set of values. Server data
 * arrives through OnInfoMessage, which stores each entry with SetInfo and then redraws everything
 * with Refresh. Diamond changes arrive through HandleHeroMyHeroonAttrDataChanged. Clicking a tier
 * button goes through Require, which either sends the claim at once or asks for confirmation
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

public class OffLineExp : MonoBehaviour {
	/// <summary>
	/// Server keys are cast straight to this enum in OnInfoMessage, so each member's byte value is
	/// the key it matches on the wire, and reordering members changes which value lands in which
	/// field. Require also relies on the three cost members staying next to each other.
	/// </summary>
	public enum OFFLINE_EXPDATA : byte
	{
		NONE = 0,
		OP_CUMULATIVE_VALUE,
		OP_HASPULLDOWN_VALUE,
		OP_LASTOFFLINE_VALUE,
		OP_CANPULLDOWN_VALUE,
		OP_GETEXP_VALUE1,
		OP_GETEXP_VALUE2,
		OP_GETEXP_VALUE3,
		OP_COST_DIAMOND_VALUE1,
		OP_COST_DIAMOND_VALUE2,
		OP_COST_DIAMOND_VALUE3,
		OP_SCALE_VALUE1,
		OP_SCALE_VALUE2,
		OP_SCALE_VALUE3,
	}


	/// <summary>
	/// Role of one component instance: Start switches on it to decide which static widget the
	/// instance fills, and OnClick switches on it to decide which tier it claims.
	/// </summary>
	public enum BTN_GET_EXP : int
	{
		CanHangTime = 0,
		CumulativeHangTime,
		HaveGetHangTime,
		LastHangTime,
		CanGetHangTime,
		ExpSpentDiamond1,
		ExpSpentDiamond2,
		ExpSpentDiamond3,
		GetExp1,
		GetExp2,
		GetExp3,
		GetScal1,
		GetScal2,
		GetScal3,
		BTN_1,
		BTN_2,
		BTN_3,
		DIAMOND,
	}
	private static UILabel todayCanHangTime = null;
	private static UILabel todayCumulativeHangTime = null;            //今日累计挂机
	private static UILabel todayHaveGetHangTime = null;               //今日已领取
	private static UILabel todayLastHangTime  = null;                 //上次离线时长
	private static UILabel todayCanGetHangTime = null;                //今日可领取
	private static UILabel getExpSpentDiamond1 = null;				//领取经验消耗
	private static UILabel getExpSpentDiamond2 = null;
	private static UILabel getExpSpentDiamond3 = null;
	
	private static UILabel getExpScale1 = null;						//基础比例
	private static UILabel getExpScale2 = null;
	private static UILabel getExpScale3 = null;
	
	private static UILabel canGetExp1 = null;							//领取经验
	private static UILabel canGetExp2 = null;
	private static UILabel canGetExp3 = null;

	private static UILabel lblDiamond  = null; 
	
	
	private static UIButton getExpBtn1 = null;
	private static UIButton getExpBtn2 = null;
	private static UIButton getExpBtn3 = null;
	
	public BTN_GET_EXP btnControl;
	private static int nCumulativeTime;
	private static int nHasPullDownTime;
	private static int nLastOffLineTime;
	private static int nRequireDiamond2;
	private static int nRequireDiamond3;
	private static int nOfflineExp1=0;
	private static int nOfflineExp2=0;
	private static int nOfflineExp3=0;
	private static int nScale1;
	private static int nScale2;
	private static int nScale3;
	private static int nVIPGold =0;
	/// <summary>
	/// Tier chosen by the last Require call. It is kept here because the confirmation callback
	/// RequireConsume receives only a bool and reads the tier from this field when the player
	/// answers.
	/// </summary>
	private static OFFLINE_EXPDATA requareCost = OFFLINE_EXPDATA.NONE;
	/// <summary>
	/// Registers this instance's widget and then calls Refresh, so values that arrived before the
	/// widget existed are shown immediately.
	/// </summary>
	void Start () {
        switch(btnControl)
        {
		case BTN_GET_EXP.CanHangTime:
                todayCanHangTime = this.GetComponent<UILabel>();
                break;
		case BTN_GET_EXP.CumulativeHangTime:
				todayCumulativeHangTime = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.HaveGetHangTime:
				todayHaveGetHangTime = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.LastHangTime:
				todayLastHangTime = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.CanGetHangTime:
				todayCanGetHangTime = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.ExpSpentDiamond1:
				getExpSpentDiamond1 = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.ExpSpentDiamond2:
				getExpSpentDiamond2 = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.ExpSpentDiamond3:
				getExpSpentDiamond3 = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.GetExp1:
				canGetExp1 = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.GetExp2:
				canGetExp2 = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.GetExp3:
				canGetExp3 = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.GetScal1:
				getExpScale1 = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.GetScal2:
				getExpScale2 = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.GetScal3:
				getExpScale3 = this.GetComponent<UILabel>();
				break;
		case BTN_GET_EXP.BTN_1:
				getExpBtn1 = this.GetComponent<UIButton>();
				break;
		case BTN_GET_EXP.BTN_2:
				getExpBtn2 = this.GetComponent<UIButton>();
				break;
		case BTN_GET_EXP.BTN_3:
				getExpBtn3 = this.GetComponent<UIButton>();
				break;
		case BTN_GET_EXP.DIAMOND:
				lblDiamond =this.GetComponent<UILabel>();
				// Refresh never touches the diamond label, so it is filled here from the hero's
				// VipGold when it registers.
				nVIPGold =Hero.MyHero.VipGold;
                RefreshDiamond(nVIPGold);
				break;
		default:

				break;
				
        }   
		
		Refresh();
	}

	void Update () {

	}
	
	/// <summary>
	/// Only the three tier buttons act on click; every other role falls through to the empty
	/// default.
	/// </summary>
	void OnClick()
	{
		switch(btnControl)
		{
		case BTN_GET_EXP.BTN_1:
				Require(OFFLINE_EXPDATA.OP_COST_DIAMOND_VALUE1);
				break;
		case BTN_GET_EXP.BTN_2:
				Require(OFFLINE_EXPDATA.OP_COST_DIAMOND_VALUE2);
				break;
		case BTN_GET_EXP.BTN_3:
				Require(OFFLINE_EXPDATA.OP_COST_DIAMOND_VALUE3);
				break;
		default:

				
				break;
		}
	}
	
	/// <summary>
	/// Both GOLD and VIPGOLD changes redraw the diamond label, and in either case it shows VipGold.
	/// </summary>
	public static void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
	{
		if (type == Hero.E_ATTR_DATA.GOLD || type==Hero.E_ATTR_DATA.VIPGOLD) {
			nVIPGold = Hero.MyHero.VipGold;
            RefreshDiamond(nVIPGold);
		}
	}
	
	private static void RefreshDiamond(int nValue) {
		if (null != lblDiamond) {
			lblDiamond.text = nValue.ToString();
		}
	}
	
	/// <summary>
	/// Each value is unboxed with a direct int cast, so every value in the dictionary must be a
	/// boxed int or the cast throws. Keys that SetInfo does not handle are ignored, and Refresh
	/// runs once after all entries are stored.
	/// </summary>
	public static void OnInfoMessage(Dictionary<byte,object> dic)
	{
		foreach(KeyValuePair<byte,object> kv in dic)
		{
			SetInfo((OFFLINE_EXPDATA)kv.Key, (int)kv.Value);
		}
		Refresh();
	}

	/// <summary>
	/// OP_CANPULLDOWN_VALUE and OP_COST_DIAMOND_VALUE1 are not stored. The first tier's cost label
	/// comes from a config string instead.
	/// </summary>
	public static void SetInfo(OFFLINE_EXPDATA eType, int nValue) {
		switch(eType)
		{
		case OFFLINE_EXPDATA.OP_CANPULLDOWN_VALUE:
				break;
		case OFFLINE_EXPDATA.OP_CUMULATIVE_VALUE:
				nCumulativeTime =(int)nValue;
				break;
		case OFFLINE_EXPDATA.OP_HASPULLDOWN_VALUE:
				nHasPullDownTime =(int)nValue;
				break;
		case OFFLINE_EXPDATA.OP_LASTOFFLINE_VALUE:
				nLastOffLineTime = (int)nValue;
				break;
		case OFFLINE_EXPDATA.OP_COST_DIAMOND_VALUE2:
				nRequireDiamond2 =(int)nValue;
				break;
		case OFFLINE_EXPDATA.OP_COST_DIAMOND_VALUE3:
				nRequireDiamond3 =(int)nValue;
				break;
		// The first tier's experience also feeds the daily reward data and drives the offline-exp
		// flash flag. For example, 500 turns the flag on and 0 turns it off.
		case OFFLINE_EXPDATA.OP_GETEXP_VALUE1:
				nOfflineExp1 =(int)nValue;
				EveryDayRewardData.instance.IsShowExp = (int)nValue;
				if( nOfflineExp1 > 0 )
				{
					UIFlashFlag.Instance.FlashChange( E_FLASH_TYPE.EFT_OFFLINEEXP ,true );
				}
				else
				{
					UIFlashFlag.Instance.FlashChange( E_FLASH_TYPE.EFT_OFFLINEEXP ,false );
				}
				break;
		case OFFLINE_EXPDATA.OP_GETEXP_VALUE2:
				nOfflineExp2=(int)nValue;
				break;
		case OFFLINE_EXPDATA.OP_GETEXP_VALUE3:
				nOfflineExp3=(int)nValue;
				break;
		case OFFLINE_EXPDATA.OP_SCALE_VALUE1:
				nScale1 =(int)nValue;
				break;
		case OFFLINE_EXPDATA.OP_SCALE_VALUE2:
				nScale2 =(int)nValue;
				break;
		case OFFLINE_EXPDATA.OP_SCALE_VALUE3:
				nScale3 =(int)nValue;
				break;
		default:
				break;
		}
	}

	/// <summary>
	/// Redraws every registered widget from the stored values. Widgets not yet registered are
	/// skipped by the null checks in each Set method, so calling this early is harmless.
	/// </summary>
	public static void Refresh() {
		// Remaining time is 240 minus the cumulative minutes. For example, 90 cumulative gives
		// 150, shown as 02:30.
		SetCanHangTime(240 -(int)nCumulativeTime);
		SetCumulativeTime(nCumulativeTime);
		SetHasPullDownTime(nHasPullDownTime);
		SetLastOfflineTime(nLastOffLineTime);
		SetScaleDiamond1(nScale1);
		SetScaleDiamond2(nScale2);
		SetScaleDiamond3(nScale3);
		SetCanPullDownTime1(nOfflineExp1);
		SetCanPullDownTime2(nOfflineExp2);
		SetCanPullDownTime3(nOfflineExp3);
		SetSpentDiamond1(0);
		SetSpentDiamond2(nRequireDiamond2);
		SetSpentDiamond3(nRequireDiamond3);

		// A tier button is enabled only while its tier has positive experience to claim, so a zero
		// or negative value disables it.
		if(null!=getExpBtn1)
		{
			if(nOfflineExp1 > 0)
			{
				getExpBtn1.isEnabled = true;
			}
			else
			{
				getExpBtn1.isEnabled = false;
			}
		}
		
		if(null !=getExpBtn2)
		{
			if(nOfflineExp2 > 0)
			{
				getExpBtn2.isEnabled = true;
			}else
			{
				getExpBtn2.isEnabled = false;
			}
			
		}
		
		if(null !=getExpBtn3)
		{
			if(nOfflineExp3 > 0)
			{
				getExpBtn3.isEnabled = true;
			}
			else
			{
				getExpBtn3.isEnabled = false;
			}
		}
	}

	/// <summary>
	/// Formats minutes as hours and minutes with two digits each: 45 gives 00:45 and 135 gives
	/// 02:15.
	/// </summary>
	private static void SetCanHangTime(int nMinute)
	{
		if(null !=todayCanHangTime)
		{

			string strTemp = nMinute.ToString();
			if(nMinute < 60)
			{
                strTemp = "00:" + nMinute.ToString("d2");
			}
			else
			{
				int nHour = nMinute/60;
				nMinute -= nHour *60;
				strTemp = nHour.ToString("d2") + ":" + nMinute.ToString("d2");
			}

			todayCanHangTime.text = strTemp;
			
		}
	}

    /// <summary>
    /// Unlike the other time labels, values under 60 are shown as a bare number without the 00:
    /// prefix. For example, 45 gives 45 but 75 gives 01:15.
    /// </summary>
    private static void SetCumulativeTime(int nMinute)
    {
        if (null != todayCumulativeHangTime)
        {

            string strTemp = nMinute.ToString();
			if(nMinute < 60)
			{
				strTemp = nMinute.ToString();
			}
			else
			{
				int nHour = nMinute/60;
				nMinute -= nHour *60;
				strTemp = nHour.ToString("d2") + ":" + nMinute.ToString("d2");
			}
            todayCumulativeHangTime.text = strTemp;
           }
        }

	private static void SetHasPullDownTime (int nMinute)
	{
		if(null != todayHaveGetHangTime)
		{
			string strTemp = nMinute.ToString();
            
			todayHaveGetHangTime.text = strTemp;
			}
	}

	/// <summary>
	/// Uses the same hh:mm format as SetCanHangTime, so 61 gives 01:01.
	/// </summary>
	private static void SetLastOfflineTime (int nMinute)
	{
		if(null!=todayLastHangTime)
		{
			string strTemp = nMinute.ToString();
			if(nMinute < 60)
			{
                strTemp = "00:" + nMinute.ToString("d2");
			}
			else
			{
				int nHour = nMinute/60;
				nMinute -= nHour *60;
				strTemp = nHour.ToString("d2") + ":" + nMinute.ToString("d2");

			}
			todayLastHangTime.text = strTemp;
		}
	}
	
	/// <summary>
	/// The first tier's value is written to two labels: the daily claimable label and the tier-one
	/// experience label.
	/// </summary>
	private static void SetCanPullDownTime1(int nMinute)
	{
		if(null != todayCanGetHangTime)
		{
			string strTemp = nMinute.ToString();
            todayCanGetHangTime.text = strTemp;
		}
		
		if (null != canGetExp1) {
			canGetExp1.text = nMinute.ToString();
		}
	}

	private static void SetCanPullDownTime2(int nMinute)
	{

		if(null != canGetExp2)
		{
			string strTemp = nMinute.ToString();

			canGetExp2.text = strTemp;
		}
	}
	private static void SetCanPullDownTime3(int nMinute)
	{
		if (null != canGetExp3) {
			string strTemp = nMinute.ToString();

			canGetExp3.text = strTemp;
		}
	}

	/// <summary>
	/// The argument is ignored; the label always shows the configured free-cost text.
	/// </summary>
	private static void SetSpentDiamond1(int nValue)
	{
		if(null != getExpSpentDiamond1)
		{
			string strTemp = GameConfig.GetString("PULLDOWN_EXP_FREE_MONEY");
			getExpSpentDiamond1.text = strTemp;
		}
	}

	private static void SetSpentDiamond2(int nValue)
	{
		if(null != getExpSpentDiamond2)
		{
			string strTemp = nValue.ToString();
			getExpSpentDiamond2.text = strTemp;
		}
	}
	
	private static void SetSpentDiamond3(int nValue)
	{
		if(null != getExpSpentDiamond3)
		{
			string strTemp = nValue.ToString();
			getExpSpentDiamond3.text = strTemp;
		}
	}
	
	/// <summary>
	/// The scale value is inserted into a per-tier config format string.
	/// </summary>
	private static void SetScaleDiamond1(int nValue)
	{
		if(null != getExpScale1)
		{
			string strTemp = string.Format(GameConfig.GetString("PULL_DOWN_EXP1"),nValue);
			getExpScale1.text = strTemp;
		}
	}
	
	private static void SetScaleDiamond2(int nValue)
	{
		if(null != getExpScale2)
		{
			string strTemp = string.Format(GameConfig.GetString("PULL_DOWN_EXP2"),nValue);
			getExpScale2.text = strTemp;
		}
	}
	
	private static void SetScaleDiamond3(int nValue)
	{
		if(null != getExpScale3)
		{
			string strTemp = string.Format(GameConfig.GetString("PULL_DOWN_EXP3"), nValue);
			getExpScale3.text = strTemp;
		}
	}

	/// <summary>
	/// Confirmation callback that sends the claim for the tier in requareCost only when b is true.
	/// It returns false in every case.
	/// </summary>
	private static bool RequireConsume(bool b)
	{
		if (b) {
			Dictionary<byte,object> param = new Dictionary<byte,object>();
			param.Add((byte)ParameterCode.Target,requareCost);

			Game.Instance.SendToServer((byte)OperationCode.OfflineexpInfo, param,true);
		}

		return false;
	}

	/// <summary>
	/// Only the three cost members pass the range check (values 8 to 10 in declaration order); any
	/// other value does nothing. Tier 1 is claimed without a prompt, while tiers 2 and 3 first show
	/// their stored diamond cost and leave the sending to RequireConsume.
	/// </summary>
	static private void Require(OFFLINE_EXPDATA eCost)
	{
		if (eCost >= OFFLINE_EXPDATA.OP_COST_DIAMOND_VALUE1 && eCost <= OFFLINE_EXPDATA.OP_COST_DIAMOND_VALUE3)
		{
			requareCost = eCost;
			if (requareCost == OFFLINE_EXPDATA.OP_COST_DIAMOND_VALUE2) {
				string str =string.Format( GameConfig.GetString("PULLDOWN_EXP_TIP"), nRequireDiamond2);
				GameUIMessageBox.DoMessageBox(str,RequireConsume,false);

			} else if(requareCost == OFFLINE_EXPDATA.OP_COST_DIAMOND_VALUE3) {
				string str =string.Format( GameConfig.GetString("PULLDOWN_EXP_TIP"), nRequireDiamond3);
				GameUIMessageBox.DoMessageBox(str,RequireConsume,false);
			} else {
				RequireConsume(true);
			}
		}
	}
}
