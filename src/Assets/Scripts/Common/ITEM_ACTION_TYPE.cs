/*
 * Item action kinds numbered 0 to 13 in order; MAX_ACTIONTYPE follows implicitly as 14, one past
 * the last.
 */
using UnityEngine;

public enum ITEM_ACTION_TYPE
{
    NONE = 0,
    RECOVER_HP = 1,
    RECOVER_SP = 2,
    RECOVER_HPSP = 3,
    REBORN = 4,
    ADD_PERCENT = 5,
    GIFT = 6,
    GIFT_BY_ROLE = 7,
    ADD_BUFF = 8,
    REMOVE_DEBUFF = 9,
    ADD_EXP = 10,
    SKILL_BOOK = 11,
    SOUL_ADDPOINT = 12,
	ADD_CSP = 13,
    MAX_ACTIONTYPE
}
