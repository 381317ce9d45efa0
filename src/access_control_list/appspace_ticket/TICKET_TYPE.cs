using UnityEngine;
 

public enum TICKET_TYPE : byte
{
	TICKET_WOOD 			= 1,  	//木材
	TICKET_IRON			= 2,    //铁
	TICKET_COPPER			= 3,  	//铜
	TICKET_SILVER			= 4,   	//银
	TICKET_GOLD				= 5,  	//金
	TICKET_DIAMONDS	    	= 6,  	//钻石
}
