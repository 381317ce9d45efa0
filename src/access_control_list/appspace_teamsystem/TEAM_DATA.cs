/*
 * Byte codes labelling team data fields, from team and role identity to story lists, room name and
 * quick-match queue count; zero marks the start.
 */
using UnityEngine;

public enum TEAM_DATA : byte
{
	TEAM_DATA_START 		= 0,  	//无
	OP_CODE_TYPE	= 1,    //操作码
	TEAM_ID = 2,	
	TEAM_ROLE_ID		= 3,	
	TEAM_ROLE_NAME 		= 4,
	TEAM_ROLE_CLASS = 5,	
	TEAM_ROLE_LEADER = 6,
	TEAM_ROLE_LIST  = 7,//队伍列表
	TEAM_STORY_LIST = 8,//副本信息列表
	TEAM_STORY_ID = 9,//副本编号
	TEAM_ROOM_NAME = 10,//房间名称
	TEAM_ROLE_LEVEL = 11,
	TEAM_ROLE_FACE_ID = 12,
	TEAM_IS_IN_TEAM_SYSTEM = 13,
	QUICK_TEAM_QUEUE_NUM = 14,//快速匹配组队队伍数量
}
