/*
 * Int codes for VIP currency operations, counted up from OP_START at zero.
 */
using UnityEngine;

public enum VIPMONEY_OPERATION : int
{
    OP_START = 0,           //vip货币操作起点
    BAG_ADD_PAGE = 1,       //扩充表格
    TICKET = 2,             //购买表格

}
