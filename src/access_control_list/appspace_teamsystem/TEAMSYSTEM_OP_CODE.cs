using UnityEngine;
// 组队系统

public enum TEAMSYSTEM_OP_CODE : byte
{
	NONE                    		= 0x00, 	//无
	OP_SERVER_TEAMLIST				= 0x01,		//服务器将队伍列表返回给客户端
	OP_SERVER_ALLPAGENUM			= 0x02,		//服务器将总页数返回给客户端
	OP_SERVER_CURPAGENUM			= 0x03,		//服务器将当前页码返回给客户端
	OP_SERVER_CREAT_OK				= 0x04,		//服务器返回结果
	OP_SERVER_ISINTEAMSYSTEM		= 0x05,		//服务器返回是否在组队中系统中
	OP_SERVER_KICKPERSON_OK			= 0x06,		//服务器返回踢人结果
	OP_SERVER_GETTEAM				= 0x07,		//服务器向客户端返回一个队伍的信息
	OP_SERVER_DISMISS_OK			= 0x08,		//服务器返回是否解散组队
	OP_SERVER_ADDTEAM_OK			= 0x09,		//服务器返回是否加入组队
	OP_SERVER_QUITTEAM_OK			= 0x0A,		//服务器返回是否退出队伍
	OP_SERVER_GETTEAMBYROOMID		= 0x0B,		//服务器根据客户端的队伍房间ID返回队伍的信息

	OP_CLIENT_REQUIRE_TEAMLIST		= 0x64,		//客户端向服务器请求目标房间的队伍列表
	OP_CLIENT_REQUIRE_CURPAGE		= 0x65,		//客户端要求切换或刷新的页面
	OP_CLIENT_REQUIRE_CREATTEAM		= 0x66,		//客户端请求创建队伍
	OP_CLIENT_REQUIRE_KICKPERSON	= 0x67,		//客户端请求踢人
	OP_CLIENT_REQUIRE_GETTEAM		= 0x68,		//客户端请求一个队伍信息
	OP_CLIENT_REQUIRE_DISMISS		= 0x69,		//客户端请求解散队伍
	OP_CLIENT_REQUIRE_ADDTEAM		= 0x6A,		//客户端请求加入队伍
	OP_CLIENT_REQUIRE_QUITTEAM		= 0x6B,		//客户端请求退出组队
	OP_CLIENT_REQUIRE_GETTEAMBYROOMID = 0x6C,		//客户端请求用队伍ID查询队伍信息
}
