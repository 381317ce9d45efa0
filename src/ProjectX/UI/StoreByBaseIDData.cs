/*
 * Static state for buying by base ID. LoadDictionary reads a server dictionary, branches on key 0,
 * stores prices or an error ID and raises an MPETypes event. BuyGoodsError shows the matching
 * shortage message, and Clear resets the prices and the buy dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreByBaseIDData
{
	//used to send to the server to buy
	public static Dictionary<byte, object> buyGoods = new Dictionary<byte, object>();
	
	
	public static int vipGoldNum = 0;
	public static int GoldNum = 0;
	public static int errorID =0;
	
	void Start () {
	
	}
	
	//clear data
	public static void Clear()
	{
		vipGoldNum = 0;
		GoldNum = 0;
		buyGoods.Clear();
	}
	
	//buy error
	public static void BuyGoodsError(int type)
	{
		if (1 == type)
		{
			GameUIMessageBox.Instance.DoNotEnoughVipGold();
		}
		else if (2 == type)
		{
			// Passes the shortfall when it is known: a price of 1200 against 1000 gold shows 200.
			if(GoldNum >Hero.MyHero.Gold)
			{
				GameUIMessageBox.Instance.DoNotEnoughMoneyBox(GoldNum - Hero.MyHero.Gold);
			}
			else
			{
				GameUIMessageBox.Instance.DoNotEnoughMoneyBox();
			}
		}
		else
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILD_MSG_ERROR"), null);
		}
	}
	
	//load data
	public static void LoadDictionary(Dictionary<byte, object> dict)
	{	
		// Type 1 carries keys 4, 5 and 6 and type 2 carries only key 6; other types are ignored. A
		// missing key throws KeyNotFoundException and a mismatched value type throws on the cast.
		byte v_parameterType = (byte)dict[(byte)0];
		switch(v_parameterType)
		{
			case 1:
				vipGoldNum = (int)dict[(byte)4];
				GoldNum = (int)dict[(byte)5];
				errorID = (int)dict[(byte)6];
				MultiplayManager.Instance.AddNewEvent(MPETypes.STOREBYBASEID_PRICEINFO);
			break;
			
			case 2:
				errorID = (int)dict[(byte)6];
				MultiplayManager.Instance.AddNewEvent(MPETypes.STOREBYBASEID_BUYRESULT);
			break;
		}
	}
}
