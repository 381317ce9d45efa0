/*
 * JPVIPData is a plain holder for one membership's settings. UIJPVIPData is a shared instance,
 * created on first use, that maps each gift type value to an array of text keys. MemberItem reads
 * this map to size its gift list.
 */
using System.Collections.Generic;
public class JPVIPData	{
	public const float TIME_LEFT = 2678400;
	public int type;
	public float timeLeft;
	public bool isCancelNext;
	public float cost;
	public bool isHadGot;
}
public class UIJPVIPData{
	private static UIJPVIPData mInstance;
	//一键筹办
	private string[] one_keys_golf = new string[]{"JPVIP_GOLF_ONE_TITLE","JPVIP_GOLF_ONE_GEM","JPVIP_GOLF_ONE_SOUL","JPVIP_GOLF_ONE_REBITRH_POTION","JPVIP_GOLF_ONE_EXP_POTION"};
	//财运亨通
	private string[] two_keys_golf = new string[]{"JPVIP_GOLF_TWO_TITLE","JPVIP_GOLF_TWO_GEM","JPVIP_GOLF_TWO_SOUL","JPVIP_GOLF_TWO_SPIRIT","JPVIP_GOLF_TWO_EXP_POTION"};
	//灵气充沛
	private string[] three_keys_golf = new string[]{"JPVIP_GOLF_THREE_TITLE","JPVIP_GOLF_THREE_INTESIFY","JPVIP_GOLF_THREE_LOW_GEM","JPVIP_GOLF_THREE_TREPANNING"};
	//平步青云
	private string[] four_keys_golf = new string[]{"JPVIP_GOLF_FOUR_TITLE","JPVIP_GOLF_FOUR_INTESIFY","JPVIP_GOLF_FOUR_MIDDLE_GEM","JPVIP_GOLF_FOUR_SIGN"};
	
	private Dictionary<int,string[]> _vipGolts = new Dictionary<int, string[]>();
	/// <summary>
	/// Instance 我们多个类都在用这个数据...统一创建一次、
	/// </summary>
	public static UIJPVIPData Instance{
		// Created on first access and then reused.
		get{
			if(mInstance == null){
				mInstance = new UIJPVIPData();
			}
			return mInstance;
		}
	}
	/// <summary>
	/// Gets the vip golts.
	/// </summary>
	/// <value>The vip golts.</value>
	public Dictionary<int,string[]> vipGolts{
		get{
			// Filled only on first read. The arrays hold 5, 5, 4 and 4 keys, so MemberItem.number
			// gives 4, 4, 3 or 3.
			if(_vipGolts.Count == 0){ 
				_vipGolts.Add((int)JPVIP_GOLF_TYPE.JPVIP_CONVEN,one_keys_golf); 
				_vipGolts.Add((int)JPVIP_GOLF_TYPE.JPVIP_MONEY,two_keys_golf); 
				_vipGolts.Add((int)JPVIP_GOLF_TYPE.JPVIP_GOOD,three_keys_golf);
				_vipGolts.Add((int)JPVIP_GOLF_TYPE.JPVIP_UP,four_keys_golf);
			}
			return _vipGolts;
		}
	}
}
