public enum EXCHANGE_TICKET_OP_CODE : byte
{
    NONE = 0,
    OP_SERVER_INFO,		//end time and exchange order
    OP_EXCHANGE_RESULT,	//exchange result
    OP_TYPE,            //show page control type. promo channel or vippoint channel

    OP_CLIENT_REQUIRE_INFO = 100,
    OP_CLIENT_REQUIRE_EXCHANGE_ITEM,		//end time and exchange order
    OP_CLIENT_REQUIRE_EXCHANGE_TICKET,		//exchange order
    OP_CLIENT_REQUIRE_EXCHANGE_COUNT,
}
