/*
 * Byte-sized codes labelling story reward fields, with zero reserved as NONE.
 */
using UnityEngine;

public enum STORY_REWARD_DATA : byte
{
	NONE 			= 0x00,  	//无
	STORY_ID		= 0x01,     //剧情id
	DATA_LIST 		= 0x02,		//剧情类别
	REWARD_ITEM_ID	= 0x03,		
	ITEM_TITLE		= 0x04,
}
